/*
 * Resizes one-, two- and three-dimensional arrays of many element types, searches a
 * two-dimensional string table, and converts degrees to radians. ArrayObject.doesContain scans
 * either the first column or the first row of a string table and returns the index of the first
 * exact match, or -1. Each ReDimension overload allocates a fresh array of the requested shape,
 * copies the cells that the old and new shapes share, and leaves every other cell at the element
 * type's default. The argument array is never changed, so callers must keep the returned array.
 * ReDimension is an instance method and needs an ArrayObject object, while doesContain and
 * Degrees.ToRadians are static and are called on the type.
 */
namespace Common
{

    /// <summary>
    /// Declares no fields, so any instance can serve any number of ReDimension calls and each
    /// result depends only on the arguments passed.
    /// </summary>
    public class ArrayObject
    {

        /// <summary>
        /// columnToSearch picks both the dimension whose length bounds the loop and the line that
        /// is scanned. 0 walks down the first column, reading [i, 0] for i up to GetLength(0)-1. 1
        /// walks across the first row, reading [0, i] for i up to GetLength(1)-1. The first match
        /// is returned, so among duplicates the lowest index wins.
        /// </summary>
        public static int doesContain(string[,] toBeSearch, int columnToSearch, string valueToSearchFor)
        {

            // -1 is the not-found result. It is returned unchanged when no cell matches, or when
            // the loop runs zero times, as for a table with no rows searched with 0.
            int indexToReturn = -1;
            // GetLength takes a dimension index, so columnToSearch must be 0 or 1 for this
            // two-dimensional array. Any other value makes GetLength throw
            // IndexOutOfRangeException before the loop starts. A null table throws
            // NullReferenceException here.
            int upperValue = toBeSearch.GetLength(columnToSearch);
            for (int i = 0; i < upperValue; i++)
            {

                // String == compares contents ordinally and case-sensitively, so "Abc" does not
                // match "abc", and a null valueToSearchFor matches a null cell. Example: with
                // table {{"A","x"},{"B","y"}}, searching column 0 for "B" reads [0,0]="A", then
                // [1,0]="B", and returns 1.
                if ((columnToSearch == 0) && toBeSearch[i, 0] == valueToSearchFor)
                {
                    indexToReturn = i;
                    // Leaving the loop here means later equal cells are never examined.
                    break;
                }
                else if ((columnToSearch == 1) && toBeSearch[0, i] == valueToSearchFor)
                {
                    // Row search example: with table {{"A","B"},{"C","D"}}, searching with 1 for
                    // "B" reads [0,0] and then [0,1], and returns 1. This branch always reads row
                    // 0, so the table needs at least one row; with zero rows and some columns the
                    // read of [0, 0] throws IndexOutOfRangeException.
                    indexToReturn = i;
                    break;

                }

            }
            return indexToReturn;

        }



        /// <summary>
        /// Returns a new array of arrNewLength elements holding the first min(OldArray.Length,
        /// arrNewLength) values of OldArray; positions past the old length stay 0. OldArray is left
        /// as it was, so callers must assign the result back. A negative arrNewLength makes the
        /// allocation throw OverflowException. A null OldArray throws NullReferenceException at the
        /// Length check.
        /// </summary>
        public sbyte[] ReDimension(sbyte[] OldArray, int arrNewLength)
        {
            sbyte[] arrNewArray = new sbyte[arrNewLength];
            int arrHoldValue = 0;

            // Taking the smaller length keeps Array.Copy from reading past the old array or
            // writing past the new one. Example: old length 5 and new length 3 give a count of 3,
            // and the last two values are dropped. Old length 2 and new length 4 give 2, and
            // indexes 2 and 3 stay 0. Equal lengths take the else branch and copy everything.
            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            // Copying starts at index 0 of both arrays. A count of zero, as when either length is
            // 0, copies nothing, and the result is the empty or all-default array.
            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Trims or zero-pads the same way as the sbyte overload. Example: {1,2,3} resized to
        /// length 5 gives {1,2,3,0,0}, and resized to length 1 gives {1}.
        /// </summary>
        public byte[] ReDimension(byte[] OldArray, int arrNewLength)
        {
            byte[] arrNewArray = new byte[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Keeps the leading min(old, new) values and pads with 0. Example: {10,20} resized to
        /// length 1 gives {10}.
        /// </summary>
        public short[] ReDimension(short[] OldArray, int arrNewLength)
        {
            short[] arrNewArray = new short[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Same rule as the other one-dimensional overloads: the copy count is the smaller of the
        /// two lengths, new slots are 0, and OldArray is not changed.
        /// </summary>
        public ushort[] ReDimension(ushort[] OldArray, int arrNewLength)
        {
            ushort[] arrNewArray = new ushort[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// An index that is valid in both arrays keeps its value, and indexes beyond the old length
        /// read 0. Example: {7,8,9} resized to length 4 gives {7,8,9,0}.
        /// </summary>
        public int[] ReDimension(int[] OldArray, int arrNewLength)
        {
            int[] arrNewArray = new int[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Trims or pads exactly like the int overload, and new trailing slots are 0u.
        /// </summary>
        public uint[] ReDimension(uint[] OldArray, int arrNewLength)
        {
            uint[] arrNewArray = new uint[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Copies the leading min(old, new) values and pads with 0L. When shrinking, the dropped
        /// tail is absent from the returned array but still present in OldArray.
        /// </summary>
        public long[] ReDimension(long[] OldArray, int arrNewLength)
        {
            long[] arrNewArray = new long[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Same copy rule as the long overload, with 0UL as padding.
        /// </summary>
        public ulong[] ReDimension(ulong[] OldArray, int arrNewLength)
        {
            ulong[] arrNewArray = new ulong[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Padding positions hold '\0', not spaces, so {'a','b'} grown to length 4 becomes
        /// {'a','b','\0','\0'}. Building a string from the whole array keeps those '\0' characters.
        /// </summary>
        public char[] ReDimension(char[] OldArray, int arrNewLength)
        {
            char[] arrNewArray = new char[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Array.Copy moves the leading values unchanged, including NaN and infinities, and padding
        /// is 0f.
        /// </summary>
        public float[] ReDimension(float[] OldArray, int arrNewLength)
        {
            float[] arrNewArray = new float[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Same as the float overload with 0.0 as padding. Example: {1.5} resized to length 3 gives
        /// {1.5, 0, 0}.
        /// </summary>
        public double[] ReDimension(double[] OldArray, int arrNewLength)
        {
            double[] arrNewArray = new double[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// New slots default to false, so growing a flag array marks every added position as unset.
        /// </summary>
        public bool[] ReDimension(bool[] OldArray, int arrNewLength)
        {
            bool[] arrNewArray = new bool[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Copied values are unchanged, and padding positions are 0m.
        /// </summary>
        public decimal[] ReDimension(decimal[] OldArray, int arrNewLength)
        {
            decimal[] arrNewArray = new decimal[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Padding slots are null, not the empty string, so code that reads grown positions must
        /// handle null. Array.Copy copies the string references; because strings are immutable,
        /// sharing them has the same effect as copying the text.
        /// </summary>
        public string[] ReDimension(string[] OldArray, int arrNewLength)
        {
            string[] arrNewArray = new string[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Array.Copy copies references only, so the old and new arrays point at the same objects.
        /// A change made to an object through one array is seen through the other, and padding
        /// slots are null.
        /// </summary>
        public object[] ReDimension(object[] OldArray, int arrNewLength)
        {
            object[] arrNewArray = new object[arrNewLength];
            int arrHoldValue = 0;

            if (OldArray.Length < arrNewLength)
                arrHoldValue = OldArray.Length;
            else
                arrHoldValue = arrNewLength;

            System.Array.Copy(OldArray, arrNewArray, arrHoldValue);

            return arrNewArray;

        }

        /// <summary>
        /// Returns a new arr1stDimLength by arr2ndDimLength array in which every cell [i, j]
        /// present in both shapes keeps its old value; added rows or columns stay 0. The copy goes
        /// cell by cell because Array.Copy treats a rectangular array as one flat sequence. A flat
        /// copy would move values into other columns whenever the second length changes. Negative
        /// lengths throw OverflowException at allocation.
        /// </summary>
        public sbyte[,] ReDimension(sbyte[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            sbyte[,] tmpNewArray = new sbyte[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            // GetUpperBound(0) + 1 is the old row count for these zero-based arrays, so this picks
            // the smaller of the old and new row counts. Example: old 3 rows and new 5 give 2 < 4,
            // so 3 rows are copied. Old 3 rows and new 2 make 2 < 1 false, so 2 rows are copied.
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            // Makes the same choice for columns. Continuing with old 4 columns and new 2, 3 < 1 is
            // false, so only columns 0 and 1 are copied and old columns 2 and 3 are dropped.
            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            // The two loops cover exactly the overlap rectangle, so no index goes out of range in
            // either array. When either hold value is 0, nothing is copied.
            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Uses the same per-cell copy of the overlap rectangle as the sbyte [,] overload, and
        /// cells outside it are 0. Example: {{1,2},{3,4}} resized to 3x1 gives {{1},{3},{0}}.
        /// </summary>
        public byte[,] ReDimension(byte[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            byte[,] tmpNewArray = new byte[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// The overlap of rows and columns is copied by index, added cells are 0, and OldArray
        /// itself is never resized or written.
        /// </summary>
        public short[,] ReDimension(short[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            short[,] tmpNewArray = new short[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Hold values are min(old, new) for each dimension, taken from GetUpperBound, and added
        /// cells are 0.
        /// </summary>
        public ushort[,] ReDimension(ushort[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            ushort[,] tmpNewArray = new ushort[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Each value keeps its [row, column] position. Example: a 2x3 array resized to 2x2 keeps
        /// columns 0 and 1 of both rows and drops column 2.
        /// </summary>
        public int[,] ReDimension(int[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            int[,] tmpNewArray = new int[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Uses the same overlap copy as the int [,] overload, and new cells are 0u.
        /// </summary>
        public uint[,] ReDimension(uint[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            uint[,] tmpNewArray = new uint[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Copies a block of min(oldRows, newRows) by min(oldCols, newCols) cells. Example: 4x4
        /// resized to 2x6 copies a 2x4 block and leaves columns 4 and 5 at 0L.
        /// </summary>
        public long[,] ReDimension(long[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            long[,] tmpNewArray = new long[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Same as the long [,] overload, with 0UL in cells outside the overlap.
        /// </summary>
        public ulong[,] ReDimension(ulong[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            ulong[,] tmpNewArray = new ulong[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Cells outside the overlap hold '\0'. Example: {{'a','b'}} grown from 1x2 to 2x2 gets a
        /// second row of two '\0' characters.
        /// </summary>
        public char[,] ReDimension(char[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            char[,] tmpNewArray = new char[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Overlap cells are assigned one by one with their values unchanged, and all other cells
        /// are 0f.
        /// </summary>
        public float[,] ReDimension(float[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            float[,] tmpNewArray = new float[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Same as the float [,] overload, with 0.0 outside the overlap.
        /// </summary>
        public double[,] ReDimension(double[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            double[,] tmpNewArray = new double[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Added rows and columns come back false.
        /// </summary>
        public bool[,] ReDimension(bool[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            bool[,] tmpNewArray = new bool[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Copied cells keep their values, and cells outside the overlap are 0m.
        /// </summary>
        public decimal[,] ReDimension(decimal[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            decimal[,] tmpNewArray = new decimal[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Cells outside the overlap are null, which doesContain does not treat as "": searching a
        /// grown table for "" does not match those cells, while searching for null does.
        /// </summary>
        public string[,] ReDimension(string[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            string[,] tmpNewArray = new string[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Each copied cell holds the same reference as the old cell, so the two arrays share their
        /// objects; added cells are null.
        /// </summary>
        public object[,] ReDimension(object[,] OldArray, int arr1stDimLength, int arr2ndDimLength)
        {
            object[,] tmpNewArray = new object[arr1stDimLength, arr2ndDimLength];
            int ix;
            int ix2;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;


            for (ix = 0; ix < arr1stHoldValue; ix++)
            {
                for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                {
                    tmpNewArray[ix, ix2] = OldArray[ix, ix2];
                }
            }
            return tmpNewArray;
        }

        /// <summary>
        /// Extends the two-dimensional rule to a third dimension: every [i, j, k] present in both
        /// shapes keeps its value, and the rest stay 0. Example: old 2x2x2 resized to 3x1x2 gives
        /// hold values 2, 1 and 2. Cells [0..1, 0, 0..1] are copied, and the cells at first index 2
        /// stay 0.
        /// </summary>
        public sbyte[,,] ReDimension(sbyte[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            sbyte[,,] tmpNewArray = new sbyte[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            // Computes the third-dimension hold with the same min rule through GetUpperBound(2). A
            // new third length of 0 gives a hold of 0 and an empty result.
            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            // The third index is the outermost loop here, while the two-dimensional overloads
            // start with the first index. Every cell is written once from the same position, so
            // the loop order does not change the result.
            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Same three-way overlap copy as the sbyte [,,] overload, with 0 in cells outside the
        /// overlap.
        /// </summary>
        public byte[,,] ReDimension(byte[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            byte[,,] tmpNewArray = new byte[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Copies the block of min(old, new) length in each of the three dimensions, and other
        /// cells are 0.
        /// </summary>
        public short[,,] ReDimension(short[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            short[,,] tmpNewArray = new short[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Example: 1x1x3 resized to 1x1x1 keeps only [0,0,0], and the other two old values are
        /// dropped.
        /// </summary>
        public ushort[,,] ReDimension(ushort[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            ushort[,,] tmpNewArray = new ushort[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Each value keeps its [i, j, k] position. Growing any one dimension leaves the added
        /// cells at 0 and does not move existing values.
        /// </summary>
        public int[,,] ReDimension(int[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            int[,,] tmpNewArray = new int[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Uses the same overlap copy as the int [,,] overload, with 0u outside it.
        /// </summary>
        public uint[,,] ReDimension(uint[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            uint[,,] tmpNewArray = new uint[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Example: 2x3x4 resized to 3x3x2 copies the 2x3x2 block and leaves the cells at first
        /// index 2 at 0L.
        /// </summary>
        public long[,,] ReDimension(long[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            long[,,] tmpNewArray = new long[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Same as the long [,,] overload, with 0UL outside the overlap.
        /// </summary>
        public ulong[,,] ReDimension(ulong[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            ulong[,,] tmpNewArray = new ulong[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Cells outside the overlap hold '\0'.
        /// </summary>
        public char[,,] ReDimension(char[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            char[,,] tmpNewArray = new char[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Overlap values are assigned unchanged, and other cells are 0f.
        /// </summary>
        public float[,,] ReDimension(float[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            float[,,] tmpNewArray = new float[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Same as the float [,,] overload, with 0.0 outside the overlap.
        /// </summary>
        public double[,,] ReDimension(double[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            double[,,] tmpNewArray = new double[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Cells added in any dimension come back false.
        /// </summary>
        public bool[,,] ReDimension(bool[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            bool[,,] tmpNewArray = new bool[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Copied cells keep their values, and cells outside the overlap are 0m.
        /// </summary>
        public decimal[,,] ReDimension(decimal[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            decimal[,,] tmpNewArray = new decimal[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Cells outside the overlap are null rather than "".
        /// </summary>
        public string[,,] ReDimension(string[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            string[,,] tmpNewArray = new string[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
        /// <summary>
        /// Copied cells share references with the old array, and added cells are null.
        /// </summary>
        public object[,,] ReDimension(object[,,] OldArray, int arr1stDimLength, int arr2ndDimLength, int arr3rdDimLength)
        {
            object[,,] tmpNewArray = new object[arr1stDimLength, arr2ndDimLength, arr3rdDimLength];
            int ix;
            int ix2;
            int ix3;
            int arr1stHoldValue = 0;
            int arr2ndHoldValue = 0;
            int arr3rdHoldValue = 0;
            if (OldArray.GetUpperBound(0) < (arr1stDimLength - 1))
                arr1stHoldValue = OldArray.GetUpperBound(0) + 1;
            else
                arr1stHoldValue = arr1stDimLength;

            if (OldArray.GetUpperBound(1) < (arr2ndDimLength - 1))
                arr2ndHoldValue = OldArray.GetUpperBound(1) + 1;
            else
                arr2ndHoldValue = arr2ndDimLength;

            if (OldArray.GetUpperBound(2) < (arr3rdDimLength - 1))
                arr3rdHoldValue = OldArray.GetUpperBound(2) + 1;
            else
                arr3rdHoldValue = arr3rdDimLength;


            for (ix3 = 0; ix3 < arr3rdHoldValue; ix3++)
            {
                for (ix = 0; ix < arr1stHoldValue; ix++)
                {
                    for (ix2 = 0; ix2 < arr2ndHoldValue; ix2++)
                    {
                        tmpNewArray[ix, ix2, ix3] = OldArray[ix, ix2, ix3];
                    }
                }
            }
            return tmpNewArray;
        }
    }



    /// <summary>
    /// Holds only the static conversion below and keeps no state.
    /// </summary>
    public class Degrees
    {

        /// <summary>
        /// Works on any double with no wrapping or range check. Example: 720 returns about 12.566
        /// rather than a value in the range 0..2π, and NaN and infinities pass straight through.
        /// </summary>
        public static double ToRadians(double Degrees)
        {

            // The factor is π/180 written as a double literal. Example: 180 gives about 3.14159,
            // 90 gives about 1.5708, and -45 gives about -0.7854.
            return ((0.017453292519943295*Degrees));
        }
    }




}
