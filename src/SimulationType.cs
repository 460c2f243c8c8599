/*
 * Turns a numeric environment code into an index from 1 to 7 and a display name. SolutionClass
 * reads that index to decide which time, frequency, step and mode values it exposes.
 * setSimulationType always stores the raw code in EnvType. Codes 4, 6, 7 and 8, and any unlisted
 * value, leave EnvTypeEnum and EnvTypeStr as they were, which on a new struct is 0 and null.
 */
using System;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    public struct SimulationType
    {
        public int EnvType;
        public int EnvTypeEnum;
        public string EnvTypeStr;

        /// <summary>
        /// Because this is a struct, the call changes the instance it runs on. It must be called on
        /// a field or a local, not on a copy.
        /// </summary>
        public void setSimulationType(int SimType)
        {
            EnvType = SimType;
            switch (EnvType)
            {
                case 0: EnvTypeEnum = 1;
                    EnvTypeStr = "Static Structural";
                    break;  // /ANALYSIS/STATIC |Envtype 0

                case 2: EnvTypeEnum = 2;
                    EnvTypeStr = "Transient Structural";
                    break;  // transient Envtype=2

                case 10: EnvTypeEnum = 3;
                    EnvTypeStr = "Explicit Dynamics";
                    break;	// explicit Envtype=10

                case 5: EnvTypeEnum = 4;
                    EnvTypeStr = "Modal";
                    break;	// envtype  5

                case 1: EnvTypeEnum = 5;
                    EnvTypeStr = "Harmonic Response";
                    break;			// /ANALYSIS/HARMONIC |Envtype 1

                case 3: EnvTypeEnum = 6;
                    EnvTypeStr = "Random Vibration";
                    break;			// /ANALYSIS/RANDOM VIB |Envtype 3

                // These codes get no index or name. Properties that switch on EnvTypeEnum then
                // fall through to their default branches.
                case 4:
                case 6:
                case 7:
                case 8:
                    break;

                case 9: EnvTypeEnum = 7;
                    EnvTypeStr = "Response Spectrum";
                    break;
            }
        }
    }
}
