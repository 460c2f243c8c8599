using System;
using System.IO;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Value type used for Requested and Acquired Results.  Value can be int, double, or string.
    /// </summary>
    public class ValueStructureClass_Base
    {
        protected double _dValue;
        /// <summary>
        /// The text field starts as "0.0" so that it agrees with the numeric default, and Save can
        /// always write its length.
        /// </summary>
        protected string _sValue = "0.0";
        protected bool _LastSetAsNumber;

        /// <summary>
        /// Default Constructor, returns 0.0
        /// </summary>
        public ValueStructureClass_Base()
        {
            this._LastSetAsNumber = true;
            this._dValue = 0.0;
        }
        /// <summary>
        /// Performs a type conversion on an internally stored value to return an integer value.
        /// </summary>
        /// <returns>int value of ResultValue and 0 if conversion failed.</returns>
        public int ValueInt
        {
            get
            {
                // A number is truncated toward zero, so 2.7 gives 2. Text goes through
                // Convert.ToInt32, so "2.7" or "abc" throws inside and gives 0.
                if (_LastSetAsNumber)
                    return (int)(this._dValue);
                else
                    try
                    {
                        return Convert.ToInt32(_sValue);
                    }
                    catch
                    {
                        return 0;
                    }
            }
        }
        /// <summary>
        /// Returns stored value.
        /// </summary>
        /// <returns>double value of ResultValue and 0 if conversion failed.</returns>
        public double ValueDouble
        {
            get
            {
                if (_LastSetAsNumber)
                    return (double)(this._dValue);
                else
                {
                    try
                    {
                        return Convert.ToDouble(_sValue);
                    }
                    catch
                    {
                        return 0.0;
                    }
                }
            }
        }
        /// <summary>
        /// Returns stored value as a string.;
        /// </summary>
        /// <returns>string value of ResultValue and reflects value stored during ValueSetting call</returns>
        public string ValueString
        {
            get
            {
                // Numbers are formatted with double.ToString in the current culture.
                if (_LastSetAsNumber)
                    return this._dValue.ToString();
                else
                    return this._sValue;
            }
        }
        /// <summary>
        /// Clears the values in this, returns value to 0
        /// </summary>
        internal void ClearValues()
        {

            _dValue = 0.0;
            _sValue = "0.0";
            _LastSetAsNumber = true;
        }
        /// <summary>
        /// Sets value with any integer input.
        /// </summary>
        /// <param name="newVal">Integer Value to be stored</param>
        public void setValue(int newVal)
        {
            this._LastSetAsNumber = true;
            this._dValue = (double)newVal;
        }
        /// <summary>
        /// sets value with string input.
        /// </summary>
        /// <param name="newVal">String value to be stored.</param>
        public void setValue(string newVal)
        {
            // Setting text leaves _dValue unchanged, and setting a number leaves _sValue
            // unchanged. The flag decides which one the getters read.
            this._LastSetAsNumber = false;
            this._sValue = newVal;
        }
        /// <summary>
        /// Sets value with a double input.
        /// </summary>
        /// <param name="newVal">Double value to be stored</param>
        public void setValue(double newVal)
        {
            this._LastSetAsNumber = true;
            this._dValue = (double)newVal;
        }
        /// <summary>
        /// Does a value by value comparison with another ValueStructureClass instance.
        /// </summary>
        /// <param name="obj">Class to compare this with.</param>
        /// <returns>true if the class sent in is equivalent to this class, otherwise false.</returns>
        public bool Equals(ValueStructureClass obj)
        {
            if (this == null || obj == null)
                return false;
            // Both stored fields are compared whatever the flag says, so an unused stale field can
            // make otherwise equal values differ.
            if (!this._dValue.Equals(obj._dValue) || !this._sValue.Equals(obj._sValue))
                return false;
            return true;
        }

        public int Save(BinaryWriter Writer)
        {
            int retval = 1;
            Writer.Write(_dValue);
            // An explicit length is written before the string, and BinaryWriter.Write(string) adds
            // its own length prefix as well. Resume must read the Int32 and then the string in the
            // same order to stay aligned.
            Writer.Write(_sValue.Length);
            Writer.Write(_sValue);
            // The flag follows, so Resume reads back the value that was last set.
            Writer.Write(_LastSetAsNumber);
            return retval;
        }
        public int Resume(BinaryReader Reader)
        {
            int retval = 1;
            double dVal = 0.0;
            int sValLen = 0;
            string sVal = "0.0";

            dVal = Reader.ReadDouble();
            _dValue = dVal;
            // This length is read only to consume the field written by Save.
            sValLen = Reader.ReadInt32();
            sVal = Reader.ReadString();
            _sValue = sVal;
            _LastSetAsNumber = Reader.ReadBoolean();
            return retval;
        }
    }
    public class ValueStructureClass : ValueStructureClass_Base
    {
        /// <summary>
        /// Default Constructor, returns 0.0
        /// </summary>

        public ValueStructureClass()
            : base()
        { }
        [Obsolete("To obtain the int Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.")]     
        public int GetAsInt()
        {
            string hiearchyMessage = "To obtain the int Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.";
            DAAssemblyException.GenerateDeprecateWarning(new String[] { hiearchyMessage });
            return ValueInt;

        }
        /// <summary>
        /// Performs a type conversion on an internally stored value, returning as a double.
        /// </summary>
        /// <returns>double value of ResultValue and 0 if conversion failed.</returns>
        [Obsolete("To obtain the double Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.")]     
        public double GetAsDouble()
        {
            string hiearchyMessage = "To obtain the double Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.";
            DAAssemblyException.GenerateDeprecateWarning(new String[] { hiearchyMessage });
            return ValueDouble;
        }
        /// <summary>
        /// Returns stored value as a string.
        /// </summary>
        /// <returns>string value of ResultValue and reflects value stored during ValueSetting call</returns>
        [Obsolete("To obtain the string Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.")]     
        public string GetAsString()
        {
            string hiearchyMessage = "To obtain the string Value of an Attribute or Result Element/Node, use applicable properties within the Attribute and DAResultStep classes. See help documentation for more information.";
            DAAssemblyException.GenerateDeprecateWarning(new String[] { hiearchyMessage });
            return ValueString;
        }
    }
}
