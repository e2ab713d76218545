using System;

namespace StandardOptionsLibrary
{
    /// <summary>
    /// This class describes the basics of what makes up a Standard Option. A Standard Option as-is is a table of options
    /// listed with each option's code and description of the option. This class is just one of those options from a given
    /// table.
    /// </summary>
    /// <seealso cref="IEquatable{T}" />
    public class StandardOptionSet : IEquatable<StandardOptionSet>
    {
        private string m_optionCode = "";
        private string m_optDescription = "";

        /// <summary>
        /// Gets or sets the option code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code
        {
            get { return m_optionCode; }
            set { m_optionCode = value; }
        }

        /// <summary>
        /// Gets or sets the option description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return m_optDescription; }
            set { m_optDescription = value; }
        }

        /// <summary>
        /// Empty constructor. Set Code and Description to empty <see cref="string"/>s.
        /// </summary>
        public StandardOptionSet()
        {
            m_optionCode = "";
            m_optDescription = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardOptionSet"/> class.
        /// </summary>
        /// <param name="in_OptionCode">The in_ option code.</param>
        /// <param name="in_OptionDescription">The in_ option description.</param>
        public StandardOptionSet(string in_OptionCode, string in_OptionDescription)
        {
            m_optionCode = in_OptionCode;
            m_optDescription = in_OptionDescription;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            //Get hash code for the Code field.
            int hashCode = Code == null ? 0 : Code.GetHashCode();

            //Get hash code for the description field
            int optDescHashCode = Description == null ? 0 : Description.GetHashCode();

            //Return a single number with the combination of the above two arguments
            return hashCode ^ optDescHashCode;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(StandardOptionSet other)
        {
            //If we were given nothing return false
            if (other is null)
                return false;

            //if the references are equal return true because they are the same
            if (ReferenceEquals(this, other))
                return true;

            //Are all fields equal? Let's check
            return string.Equals(Code, other.Code) && string.Equals(Description, other.Description);
        }


    }
}
