// Stand-in for the host program's result repository (not the host's own code). Nothing in this
// setting stores results in it, so it holds none; the plug-in only creates it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ansys.Common.Interop.DSObjectTypes
{
    public enum DSCoreResultType { DSCoreResultTypeDoubleArray }

    public struct DSCoreResultInfo { public DSCoreResultType m_resType; }
}

namespace Ansys.Common.Interop.WBPostMesh
{
    using Ansys.Common.Interop.DSObjectTypes;

    public class _WBResultRepositoryClass
    {
        private readonly List<string> _Names = new List<string>();

        public int NumberOfResults { get { return _Names.Count; } }
        public string get_ResultByIndex(int index) { return _Names[index - 1]; }
        public DSCoreResultInfo get_ResultInfo(string name) { return new DSCoreResultInfo(); }
        public void getResultIDs(string name, int body, ref int count, IntPtr slot) { count = 0; }
        public void getResultData(string name, int body, ref int count, ref int valuesPerId, IntPtr slot) { count = 0; }
    }

    public class WBResultRepository : _WBResultRepositoryClass { }
}
