using System;
using System.Linq;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Type of unit: stress, temperature, distance, etc
    /// </summary>
    public enum UnitTypesEnum
    {
        /// <summary>
        /// The order matters: each member's integer value indexes UnitTypesString, so both lists
        /// must change together.
        /// </summary>
        no_units,
        distance,
        stress,
        strain,
        force,
        moment,
        rotation,
        angular_acceleration,
        angular_velocity,
        velocity,
        acceleration,
        temperature,
        pressure,
        voltage,
        energy,
        volume,
        area,
        current,
        heat_rate,
        current_density,
        power,
        heat_generation,
        magnetic_flux,
        density,
        mass,
    };
    /// <summary>
    /// Main class that stores an Enum Value of the Unit Types corresponding to WorkBench.
    /// </summary>
    public class UnitTypes
    {
        UnitTypesEnum _type;    //For the Enum
        string _TypeString;     //For the corresponding String
        /// <summary>
        /// Available Unit Types Strings.  Must correspond to the UnitTypesEnum.
        /// </summary>
        public readonly string[] UnitTypesString = { "No Units", "Distance", "Stress", "Strain", 
            "Force", "Moment", "Rotation", "Angular Acceleration", "Angular Velocity", "Velocity", 
            "Acceleration", "Temperature", "Pressure", "Voltage", "Energy", "Volume", "Area", "Current",
            "Heat Rate", "Current Density", "Power", "Heat Generation", "Magnetic Flux", "Density", "Mass"};
        /// <summary>
        /// Default Constructor - defaults to No Units.
        /// </summary>
        public UnitTypes()
        {
            this._type = UnitTypesEnum.no_units;
            this._TypeString = "No Units";
        }
        /// <summary>
        /// Sets this with the indicated enum value.  Value should be between 0 and the Number of UnitTypesEnum entries.
        /// </summary>
        /// <param name="UnitTypesEnum_byInt">Integral value corresponding to the Unit Type to be set to.</param>
        public void set(int UnitTypesEnum_byInt)
        {
            // An int outside 0 to 24 throws IndexOutOfRangeException when the string is looked up.
            this._type = (UnitTypesEnum)UnitTypesEnum_byInt;
            this._TypeString = UnitTypesString[UnitTypesEnum_byInt];
        }
        /// <summary>
        /// Sets this based on a direct unit type value.
        /// </summary>
        /// <param name="UnitTypesEnum">Arithmetic version of a string corresponding to Unit Types, such as Stress, Distance, etc.</param>
        public void set(UnitTypesEnum UnitTypesEnum)
        {
            this._type = UnitTypesEnum;
            this._TypeString = this.UnitTypesString[(int)UnitTypesEnum];
        }
        /// <summary>
        /// Obtains the current value of the type.
        /// </summary>
        /// <returns>Current Unit Type.</returns>
        public UnitTypesEnum get()
        {
            return this._type;
        }
        /// <summary>
        /// Obtains the string value of the Unit Type.
        /// </summary>
        /// <returns>string of Current Unit Type.</returns>
        public string getString()
        {
            return this._TypeString;
        }
        /// <summary>
        /// Chooses based on a string comparison.
        /// </summary>
        /// <param name="UnitTypesByString">The string corresponding to the unit type that was wished to be set.</param>
        /// <returns>True if this succeeded.  False otherwise.</returns>
        public bool set(string UnitTypesByString)
        {   //Use this function to set the file Units by reading from a Units File.
            bool success = false;
            // An empty string resets to No Units but still reports failure.
            if (UnitTypesByString == "")
            {
                this.set(0);
                return success;
            }
            if (UnitTypesByString.ToLower() == "no units")
            {
                this.set(0);
                success = true;
                return success;
            }
            // Matching ignores case, so "STRESS" selects Stress. An unmatched string leaves the
            // current type unchanged and returns false.
            for (int i = 0; i < UnitTypesString.Length; i++)
            {
                if (UnitTypesByString.ToLower() == UnitTypesString[i].ToLower()) {
                    this.set(i);
                    success = true;
                    return success;
                }
            }
            return success;//If this hits, we did not find the corresponding unit System
        }
        /// <summary>
        /// Only the enum value is compared, not the text.
        /// </summary>
        public bool Equals(UnitTypes obj)
        {
            if (this == null || obj == null)
                return false;
            if (this.get() != obj.get())
                return false;
            return true;
        }


    }
}
