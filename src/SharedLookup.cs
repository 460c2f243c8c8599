/*
 * Holds one shared static string-to-integer dictionary, which stays null until other code assigns
 * it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ansys.Common.Interop;
using Ansys.Common.Interop.CAERepObjects;


namespace Ans.Simulation.DesignAssessmentAssembly
{
    internal class SharedLookup{
        internal static Dictionary<string, int> Table;
    }
}
