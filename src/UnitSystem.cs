/*
 * Converts a Workbench CAE database units index into a local unit-system code and a display label.
 * Both are fixed in the constructor and then only read through get-only properties, so an instance
 * never changes after it is built.
 */
namespace Ans.Simulation.DesignAssessmentAssembly
{
    public class UnitSystem
    {
        int _WBUnitSystem;
        /// <summary>
        /// Ranges 1 to 7 for recognized indices; 0 marks an unsupported index.
        /// </summary>
        int _UnitSystem; //MKS, CGS, UMKS, NMM
        string _UnitSystemStr = "";
        public UnitSystem(int units)  //takes a WorkBench CAE database units index and establishes a translation to MKS, CGS, UMKS, and NMM
        {
            _WBUnitSystem = units;
            // Only indices 5, 6, 7, 8, 10, 11 and 15 are recognized. For example, 11 gives code 6
            // and "MKS". Any other value, including 0 or a negative number, falls to code 0 and
            // "Units not supported".
            switch (_WBUnitSystem)
            {
                case 5: //cgs
                    _UnitSystem = 1;
                    _UnitSystemStr = "CGS";
                    break;
                case 6: //nmm
                    _UnitSystem = 2;
                    _UnitSystemStr = "NMM";
                    break;
                case 7: //lbf ft 
                    _UnitSystem = 3;
                    _UnitSystemStr = "LBFT";
                    break;
                case 8: //lbf in
                    _UnitSystem = 4;
                    _UnitSystemStr = "LBIN";
                    break;
                case 10: //ums
                    _UnitSystem = 5;
                    _UnitSystemStr = "UMKS";
                    break;
                case 11: //mks
                    _UnitSystem = 6;
                    _UnitSystemStr = "MKS";
                    break;
                case 15: //nounits system
                    _UnitSystem = 7;
                    _UnitSystemStr = "No Units System";
                    break;
                default:
                    _UnitSystem = 0;
                    _UnitSystemStr = "Units not supported";
                    break;
            }
        }
        /// <summary>
        /// Returns the index passed to the constructor unchanged, even when it was unsupported.
        /// </summary>
        public int WBUnits
        {
            get
            {
                return _WBUnitSystem;
            }
        }
        public int Units
        {
            get
            {
                return _UnitSystem;
            }
        }
        public string UnitsStr
        {
            get
            {
                return _UnitSystemStr;
            }
        }
    }
}
