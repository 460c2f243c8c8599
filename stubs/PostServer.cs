// Stand-in for the host program's result post-processor (not the host's own code). It reads a
// plain-text result file and serves the values stored in it. It applies no units, coordinate
// transforms, shell faces, layers, phase angles or averaging: those query fields are accepted and
// carried, and the stored values come back as they are in the file.
//
// Result file, one record a line ('#' starts a comment):
//   set <set id> <time or frequency>
//   result <set id> <expression> <Nodal|Elemental|ElementNodal> <Scalar|Vector|Tensor|StrainTensor>
//   <id> <value> ...                  one row per node or element, until 'end'
//   <node id> <element id> <value> ...  rows of an ElementNodal result
//   end
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.WBUnitTypes;

namespace Ansys.Common.Interop.WBUnitTypes
{
    public enum WBUnitSystemType { WBUNITSYS_SI, WBUNITSYS_CGS, WBUNITSYS_MMNS, WBUNITSYS_BFT, WBUNITSYS_BIN, WBUNITSYS_UMKS }
    public enum WBAngleUnitType { WBANGLEUNIT_RADIAN, WBANGLEUNIT_DEGREE }
    public enum WBTemperatureUnitType { WBTEMPERATUREUNIT_CELSIUS, WBTEMPERATUREUNIT_KELVIN, WBTEMPERATUREUNIT_FAHRENHEIT }
    public enum WBUnitCategoryType
    {
        WBUNIT_CAT_QUANTITY, WBUNIT_CAT_NONE, WBUNIT_CAT_STRESS, WBUNIT_CAT_DISTANCE, WBUNIT_CAT_STRAIN, WBUNIT_CAT_FORCE,
        WBUNIT_CAT_MOMENT, WBUNIT_CAT_ANGLE, WBUNIT_CAT_ACCELERATION, WBUNIT_CAT_ANGULAR_VELOCITY, WBUNIT_CAT_VELOCITY,
        WBUNIT_CAT_TEMPERATURE, WBUNIT_CAT_PRESSURE, WBUNIT_CAT_E_POTENTIAL_DIFFERENCE, WBUNIT_CAT_ENERGY, WBUNIT_CAT_VOLUME,
        WBUNIT_CAT_AREA, WBUNIT_CAT_E_CURRENT, WBUNIT_CAT_HEATFLOW, WBUNIT_CAT_E_CURRENT_FLUX, WBUNIT_CAT_POWER,
        WBUNIT_CAT_HEAT_GENERATION, WBUNIT_CAT_MAGNETIC_FLUX, WBUNIT_CAT_MASS, WBUNIT_CAT_MASS_DENSITY, WBUNIT_CAT_ANGULAR_ACCELERATION
    }
}

namespace Ansys.Common.Interop.WBPostServer
{
    public enum WBPostResultDomain { WBPOST_RESULT_DOMAIN_NODES, WBPOST_RESULT_DOMAIN_ELEMS, WBPOST_RESULT_DOMAIN_ELEM_NODES }
    public enum WBPostResultDimension { WBDIM_UNKNOWN, WBDIM_SCALAR, WBDIM_VECTOR, WBDIM_TENSOR, WBDIM_STRAINTENSOR, WBDIM_EULARANGLE, WBDIM_COORDINATE }
    public enum WBPostAxisLabel { WBLABEL_X, WBLABEL_Y, WBLABEL_Z }
    public enum WBPostDataDriver { WBSOLDRV_SETS, WBSOLDRV_TIMEFREQ }
    public enum WBPostShellFace { WBSHELL_TOP, WBSHELL_BOTTOM, WBSHELL_BOTH, WBSHELL_BENDING }
    public enum WBPostCoordSystemMode { WBPOST_CSMODE_USER_DEFINED, WBPOST_CSMODE_SOLUTION, WBPOST_CSMODE_ACTIVE }
    public enum WBPostCoordSystemType { WBPOST_CSTYPE_CARTESIAN }

    public class WBPostUnits
    {
        public WBUnitCategoryType UnitCategory;
        public WBAngleUnitType AngleUnits;
        public WBTemperatureUnitType TemperatureUnits;
        public WBUnitSystemType UnitSystem;
    }

    public interface IWBPostCoordSystem
    {
        WBPostCoordSystemType Type { get; set; }
        double OriginX { get; } double OriginY { get; } double OriginZ { get; }
        double XAxisX { get; } double XAxisY { get; } double XAxisZ { get; }
        double YAxisX { get; } double YAxisY { get; } double YAxisZ { get; }
        double ZAxisX { get; } double ZAxisY { get; } double ZAxisZ { get; }
        void OrientByVectors(double a1x, double a1y, double a1z, WBPostAxisLabel axis1, double a2x, double a2y, double a2z, WBPostAxisLabel axis2);
    }

    /// <summary>A right-handed system from two axis vectors (normalised, the second made orthogonal).</summary>
    public class WBPostCoordSystem : IWBPostCoordSystem
    {
        private readonly double[][] _Axes = { new double[] { 1, 0, 0 }, new double[] { 0, 1, 0 }, new double[] { 0, 0, 1 } };
        public WBPostCoordSystemType Type { get; set; }
        public double OriginX { get; set; } public double OriginY { get; set; } public double OriginZ { get; set; }
        public double XAxisX { get { return _Axes[0][0]; } } public double XAxisY { get { return _Axes[0][1]; } } public double XAxisZ { get { return _Axes[0][2]; } }
        public double YAxisX { get { return _Axes[1][0]; } } public double YAxisY { get { return _Axes[1][1]; } } public double YAxisZ { get { return _Axes[1][2]; } }
        public double ZAxisX { get { return _Axes[2][0]; } } public double ZAxisY { get { return _Axes[2][1]; } } public double ZAxisZ { get { return _Axes[2][2]; } }

        public void OrientByVectors(double a1x, double a1y, double a1z, WBPostAxisLabel axis1, double a2x, double a2y, double a2z, WBPostAxisLabel axis2)
        {
            double[] u = Unit(new[] { a1x, a1y, a1z });
            double[] v = new[] { a2x, a2y, a2z };
            double dot = u[0] * v[0] + u[1] * v[1] + u[2] * v[2];
            v = Unit(new[] { v[0] - dot * u[0], v[1] - dot * u[1], v[2] - dot * u[2] });
            int i = (int)axis1, j = (int)axis2, k = 3 - i - j;
            _Axes[i] = u;
            _Axes[j] = v;
            double[] w = { u[1] * v[2] - u[2] * v[1], u[2] * v[0] - u[0] * v[2], u[0] * v[1] - u[1] * v[0] };
            // X,Y -> Z, Y,Z -> X, Z,X -> Y keep w; any other order flips it.
            _Axes[k] = (j - i + 3) % 3 == 1 ? w : w.Select(c => -c).ToArray();
        }

        private static double[] Unit(double[] a)
        {
            double n = Math.Sqrt(a.Sum(c => c * c));
            if (n == 0)
                throw new ArgumentException("An axis vector has zero length");
            return a.Select(c => c / n).ToArray();
        }
    }

    public class WBPostResultQuery
    {
        public string Filename;
        public string Expression;
        public int DataSet;
        public double TimeFrequency;
        public double PhaseAngle;
        public WBPostShellFace ShellFace;
        public int ShellLayer;
        public WBPostDataDriver Driver;
        public WBPostCoordSystemMode CoordinateSystemMode;
        public IWBPostCoordSystem CoordinateSystem;
        /// <summary>The plug-in's own integration option; carried, not applied.</summary>
        public object IntegrationOptions;
    }

    public interface IWBPostFileStats
    {
        int NumDataSets { get; }
        int get_DataSetId(int index);
        double get_DataSetTime(int index);
    }

    public interface IWBPostMessages
    {
        int Count { get; }
        string get_Content(int index);
    }

    public interface IWBPostResultEvaluator
    {
        WBPostResultDomain Domain { get; }
        WBPostResultDimension Dimension { get; }
        int NumComponents { get; }
        double GetResult(int idA, int idB, int component);
        void SetUnits(WBPostUnits units);
    }

    public interface IWBPostController
    {
        IWBPostFileStats GetFileStats(string file);
        void DefineResult(string key, WBPostResultQuery query);
        int Calculate();
        IWBPostResultEvaluator GetResult(string key);
        IWBPostMessages GetMessages();
        void Clear();
    }

    /// <summary>One result block of the file: its set, expression, domain, dimension and rows.</summary>
    public class ResultBlock : IWBPostResultEvaluator
    {
        public int Set;
        public string Expression;
        public WBPostResultDomain Domain { get; set; }
        public WBPostResultDimension Dimension { get; set; }
        public int NumComponents { get; set; }
        public readonly Dictionary<Tuple<int, int>, double[]> Rows = new Dictionary<Tuple<int, int>, double[]>();
        public WBPostUnits Units;

        /// <summary>The stored value; an id the file does not hold throws.</summary>
        public double GetResult(int idA, int idB, int component)
        {
            double[] row;
            if (!Rows.TryGetValue(Tuple.Create(idA, idB), out row))
                throw new KeyNotFoundException("No " + Expression + " value for id " + idA + (idB < 0 ? "" : " of element " + idB));
            return row[component];
        }

        public void SetUnits(WBPostUnits units) { Units = units; }
    }

    /// <summary>The parsed result file: its sets (id, time or frequency) and result blocks.</summary>
    public class ResultFile : IWBPostFileStats
    {
        public readonly List<int> SetIds = new List<int>();
        public readonly List<double> SetTimes = new List<double>();
        public readonly List<ResultBlock> Blocks = new List<ResultBlock>();

        public ResultFile(string path)
        {
            ResultBlock block = null;
            TextRecords.Read(path, f =>
            {
                if (block != null && f[0] == "end")
                    block = null;
                else if (block != null)
                {
                    int ids = block.Domain == WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEM_NODES ? 2 : 1;
                    double[] values = f.Skip(ids).Select(Number).ToArray();
                    block.NumComponents = values.Length;
                    block.Rows.Add(Tuple.Create(int.Parse(f[0]), ids == 2 ? int.Parse(f[1]) : -1), values);
                }
                else if (f[0] == "set")
                {
                    SetIds.Add(int.Parse(f[1]));
                    SetTimes.Add(Number(f[2]));
                }
                else if (f[0] == "result")
                {
                    block = new ResultBlock
                    {
                        Set = int.Parse(f[1]), Expression = f[2],
                        Domain = f[3] == "Nodal" ? WBPostResultDomain.WBPOST_RESULT_DOMAIN_NODES
                            : f[3] == "Elemental" ? WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEMS
                            : f[3] == "ElementNodal" ? WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEM_NODES
                            : throw new FormatException("unknown domain '" + f[3] + "'"),
                        Dimension = (WBPostResultDimension)Enum.Parse(typeof(WBPostResultDimension), "WBDIM_" + f[4].ToUpperInvariant())
                    };
                    Blocks.Add(block);
                }
                else
                    throw new FormatException("unknown record '" + f[0] + "'");
            });
        }

        private static double Number(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

        public int NumDataSets { get { return SetIds.Count; } }
        /// <summary>Zero-based position of the set in the file.</summary>
        public int get_DataSetId(int index) { return SetIds[index]; }
        public double get_DataSetTime(int index) { return SetTimes[index]; }
    }

    public class WBPostMessages : List<string>, IWBPostMessages
    {
        public string get_Content(int index) { return this[index]; }
    }

    /// <summary>Post-processor stand-in: defines results by key and finds them in their result file.</summary>
    public class WBPostController : IWBPostController
    {
        private readonly Dictionary<string, WBPostResultQuery> _Queries = new Dictionary<string, WBPostResultQuery>();
        private readonly Dictionary<string, IWBPostResultEvaluator> _Results = new Dictionary<string, IWBPostResultEvaluator>();
        private WBPostMessages _Messages = new WBPostMessages();
        private readonly string _Directory;

        /// <summary>Relative result file names are taken from the given directory.</summary>
        public WBPostController(string directory) { _Directory = directory; }

        public IWBPostFileStats GetFileStats(string file) { return new ResultFile(Path.Combine(_Directory, file)); }

        public void DefineResult(string key, WBPostResultQuery query) { _Queries[key] = query; }

        /// <summary>
        /// Finds each defined result in its file at the set its driver selects (SETS by DataSet,
        /// TIMEFREQ by TimeFrequency). Returns 0 when all are found, else 1 with a message each.
        /// </summary>
        public int Calculate()
        {
            _Messages = new WBPostMessages();
            foreach (KeyValuePair<string, WBPostResultQuery> q in _Queries)
            {
                WBPostResultQuery query = q.Value;
                ResultFile file;
                try { file = new ResultFile(Path.Combine(_Directory, query.Filename)); }
                catch (Exception e) { _Messages.Add("Cannot read result file: " + e.Message); continue; }
                int set;
                if (query.Driver == WBPostDataDriver.WBSOLDRV_TIMEFREQ)
                {
                    int at = file.SetTimes.FindIndex(t => Math.Abs(t - query.TimeFrequency) <= 1e-9 * Math.Max(1.0, Math.Abs(t)));
                    if (at < 0)
                    {
                        _Messages.Add("No data set at time or frequency " + query.TimeFrequency.ToString(CultureInfo.InvariantCulture) + " in " + query.Filename);
                        continue;
                    }
                    set = file.SetIds[at];
                }
                else
                    set = query.DataSet;
                ResultBlock block = file.Blocks.FirstOrDefault(b => b.Set == set && string.Equals(b.Expression, query.Expression, StringComparison.OrdinalIgnoreCase));
                if (block == null)
                    _Messages.Add("Expression '" + query.Expression + "' not found in data set " + set + " of " + query.Filename);
                else
                    _Results[q.Key] = block;
            }
            _Queries.Clear();
            return _Messages.Count == 0 ? 0 : 1;
        }

        /// <summary>The calculated result; a result not found is an empty one.</summary>
        public IWBPostResultEvaluator GetResult(string key)
        {
            IWBPostResultEvaluator result;
            return _Results.TryGetValue(key, out result) ? result : new ResultBlock { Expression = "" };
        }

        public IWBPostMessages GetMessages() { return _Messages; }

        public void Clear()
        {
            _Queries.Clear();
            _Results.Clear();
        }
    }
}
