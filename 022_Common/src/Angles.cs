/*
 * Holds rounded radian values for common angles in 30 and 45 degree steps, and converts between
 * degrees and radians by scaling with Math.PI / 180 or its inverse.
 */
namespace Common
{
    public class Angles
    {
        /// <summary>
        /// Each constant is rounded to eight or nine significant digits, so radians180 differs
        /// slightly from Math.PI.
        /// </summary>
        public static double radians030 = 0.523598776;
        public static double radians045 = 0.785398163;
        public static double radians060 = 1.04719755;
        public static double radians090 = 1.57079633;
        public static double radians120 = 2.0943951;
        public static double radians135 = 2.35619449;
        public static double radians150 = 2.61799388;
        public static double radians180 = 3.14159265;
        public static double radians210 = 3.66519143;
        public static double radians225 = 3.92699082;
        public static double radians240 = 4.1887902;
        public static double radians270 = 4.71238898;
        public static double radians300 = 5.23598776;
        public static double radians315 = 5.49778714;
        public static double radians330 = 5.75958653;
        public static double radians360 = 6.28318531;

        /// <summary>
        /// The flag sets the direction: true reads Angle as radians and returns degrees, false
        /// reads degrees and returns radians; (Math.PI / 2, true) gives 90, (90, false) about
        /// 1.5708.
        /// </summary>
        public static double Degrees_Radians_Conversion(double Angle, bool inputIsRadians)
        {
            if (inputIsRadians)
            {
                Angle = 180 * (Angle / System.Math.PI);
            }
            else
            {
                Angle = System.Math.PI * (Angle / 180);
            }

            return Angle;
        }

        /// <summary>
        /// Given a number, it get the double that represents the degree's radians conversion
        /// </summary>
        /// <param name="Angle">Angle in degrees</param>
        public static double Degrees_Radians_Conversion(double Angle)
        {
            Angle = System.Math.PI * (Angle / 180);
            return Angle;
        }
    }
}
