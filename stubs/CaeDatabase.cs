// Stand-in for the host program's CAE database (not the host's own code). It reads the same caerep
// XML file the plug-in reads, and serves its objects, scopings, thickness tables and functions and
// coordinate systems from that file. Units given to it are carried along but never converted.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Ansys.Common.Interop
{
    public enum _eANS_Directions { eANS_X = 0, eANS_Y = 1, eANS_Z = 2 }
}

namespace Ansys.Common.Interop.CAERepObjects
{
    public interface ICAEIdentity { string Type { get; } uint Id { get; } }

    public interface ICAEObject
    {
        ICAEPropertyValue getProperty(string name);
        ICAEObject getChildByType(string type);
    }

    public interface ICAEVector { int Count { get; } object this[int index] { get; } }

    public interface ICAEPropertyValueMap
    {
        uint Count { get; }
        void getItem(uint index, ref string key, ref object value);
    }

    public interface ICAEPropertyValue
    {
        object Value { get; }
        string Units { get; }
        ICAEVector ValueByVector { get; }
        ICAEPropertyValueMap ValueByMap { get; }
    }

    public interface ICAEFactory
    {
        ICAEIdentity createCAEIdentity(string type, string name, uint id);
        object createCAEObject(ICAEIdentity identity);
        ICAEPropertyValue createCAEPropertyValueByDouble(double value, string quantity, string units);
    }

    public interface ICAEDatabase
    {
        void resume(string path);
        ICAEObject getCAERep();
    }

    public interface ICAEMeshEntity { int Id { get; } }
    public interface ICAEMeshEntities { uint Count { get; } ICAEMeshEntity this[uint index] { get; } }
    public interface ICAEScoping { ICAEMeshEntities Elements { get; } ICAEMeshEntities Nodes { get; } }

    public interface ICAEReferenceManager
    {
        void Consume(ICAEObject caeRep);
        void Clear();
        ICAEScoping Scope(string scopingId);
    }

    public interface ICAETable
    {
        string getIndependentVariable();
        ICAEPropertyValue getIndependentValues();
        ICAEPropertyValue interpolate(ICAEPropertyValue independent);
    }

    public interface ICAEFunction
    {
        ICAEPropertyValue Independents { get; }
        ICAEPropertyValue LowerLimit { get; }
        ICAEPropertyValue UpperLimit { get; }
        ICAEPropertyValue ExpressionUnit { get; }
        ICAEPropertyValue evaluateExpression(object context, ICAEPropertyValue independent, object unused);
    }

    public interface ICAEExternalThicknessRep { void fillFromLoadVariation(int unitSystem); }

    public interface ICAEPoint3D
    {
        void setComponent(_eANS_Directions direction, double value);
        double getComponent(_eANS_Directions direction);
    }

    public interface ICAECoordinateSystemRep
    {
        bool IsGlobal { get; }
        string Type { get; }
        ICAEPoint3D worldToLocalByPoint3D(ICAEPoint3D world);
    }

    public interface ICAERemotePointRep
    {
        void set_LocationX(string units, double value);
        void set_LocationY(string units, double value);
        void set_LocationZ(string units, double value);
        ICAEPoint3D getLocation();
    }

    internal static class Caerep
    {
        internal static double Number(string text) { return double.Parse(text.Trim(), CultureInfo.InvariantCulture); }

        internal static string[] List(string text)
        {
            return text.Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
        }

        internal static string Child(XmlNode node, string name)
        {
            XmlNode child = node == null ? null : node.SelectSingleNode(name);
            return child == null ? "" : child.InnerText;
        }
    }

    public class CAEIdentity : ICAEIdentity
    {
        public CAEIdentity(string type, uint id) { Type = type; Id = id; }
        public string Type { get; private set; }
        public uint Id { get; private set; }
    }

    /// <summary>A number, text, list or map value; numbers are boxed doubles.</summary>
    public class CAEPropertyValue : ICAEPropertyValue, ICAEVector, ICAEPropertyValueMap
    {
        private readonly List<object> _Items = new List<object>();
        private readonly List<string> _Keys = new List<string>();

        public CAEPropertyValue(object value, string units) { Value = value; Units = units ?? ""; }

        /// <summary>Text that reads as a number becomes a double, a comma list becomes the vector.</summary>
        public static CAEPropertyValue FromText(string text, string units)
        {
            double number;
            CAEPropertyValue value = new CAEPropertyValue(
                double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : text, units);
            foreach (string item in Caerep.List(text))
                value._Items.Add(double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : item);
            return value;
        }

        public object Value { get; private set; }
        public string Units { get; private set; }
        public ICAEVector ValueByVector { get { return this; } }
        public ICAEPropertyValueMap ValueByMap { get { return this; } }

        int ICAEVector.Count { get { return _Items.Count; } }
        /// <summary>One-based, as the host's vectors are.</summary>
        public object this[int index] { get { return _Items[index - 1]; } }

        uint ICAEPropertyValueMap.Count { get { return (uint)_Keys.Count; } }
        public void getItem(uint index, ref string key, ref object value)
        {
            key = _Keys[(int)index - 1];
            value = _Items[(int)index - 1];
        }
        internal void SetItem(string key, object value) { _Keys.Add(key); _Items.Add(value); }
    }

    /// <summary>One caerep element: its child elements are its properties.</summary>
    public class CAEObject : ICAEObject
    {
        protected readonly XmlNode _Node;
        protected readonly Dictionary<string, ICAEPropertyValue> _Set = new Dictionary<string, ICAEPropertyValue>();

        public CAEObject(XmlNode node) { _Node = node; }

        internal XmlNode Node { get { return _Node; } }

        public virtual ICAEPropertyValue getProperty(string name)
        {
            if (_Set.ContainsKey(name))
                return _Set[name];
            XmlNode child = _Node.SelectSingleNode(name);
            return child == null ? null : CAEPropertyValue.FromText(child.InnerText, Caerep.Child(_Node, "Units"));
        }

        /// <summary>The child element whose Type attribute names the type ("Table", "Function").</summary>
        public ICAEObject getChildByType(string type)
        {
            foreach (XmlNode child in _Node.ChildNodes)
            {
                XmlAttribute attr = child.Attributes == null ? null : child.Attributes["Type"];
                if (attr != null && attr.Value == type)
                    return type == "Table" ? new CAETable(child) : type == "Function" ? (ICAEObject)new CAEFunction(child) : new CAEObject(child);
            }
            return null;
        }
    }

    /// <summary>A thickness table: Independent (x, y or z), IndependentValues, Values and Units.</summary>
    public class CAETable : CAEObject, ICAETable
    {
        public CAETable(XmlNode node) : base(node) { }

        public string getIndependentVariable() { return Caerep.Child(_Node, "Independent"); }

        public ICAEPropertyValue getIndependentValues()
        {
            return CAEPropertyValue.FromText(Caerep.Child(_Node, "IndependentValues"), Caerep.Child(_Node, "Units"));
        }

        /// <summary>Linear between the table's points; constant beyond its ends.</summary>
        public ICAEPropertyValue interpolate(ICAEPropertyValue independent)
        {
            double[] xs = Caerep.List(Caerep.Child(_Node, "IndependentValues")).Select(Caerep.Number).ToArray();
            double[] ys = Caerep.List(Caerep.Child(_Node, "Values")).Select(Caerep.Number).ToArray();
            double x = Convert.ToDouble(independent.Value, CultureInfo.InvariantCulture);
            double y = x <= xs[0] ? ys[0] : ys[ys.Length - 1];
            for (int i = 1; i < xs.Length; i++)
            {
                if (x >= xs[i - 1] && x <= xs[i])
                {
                    y = xs[i] == xs[i - 1] ? ys[i] : ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
                    break;
                }
            }
            return new CAEPropertyValue(y, independent.Units);
        }
    }

    /// <summary>A thickness function: Expression in the Independent variable, its limits and unit.</summary>
    public class CAEFunction : CAEObject, ICAEFunction
    {
        public CAEFunction(XmlNode node) : base(node) { }

        public ICAEPropertyValue Independents { get { return CAEPropertyValue.FromText(Caerep.Child(_Node, "Independent"), Caerep.Child(_Node, "ExpressionUnit")); } }
        public ICAEPropertyValue LowerLimit { get { return new CAEPropertyValue(Caerep.Number(Caerep.Child(_Node, "LowerLimit")), ""); } }
        public ICAEPropertyValue UpperLimit { get { return new CAEPropertyValue(Caerep.Number(Caerep.Child(_Node, "UpperLimit")), ""); } }
        public ICAEPropertyValue ExpressionUnit { get { return new CAEPropertyValue(Caerep.Child(_Node, "ExpressionUnit"), ""); } }

        /// <summary>Evaluates the expression text with the independent variable set to the given value.</summary>
        public ICAEPropertyValue evaluateExpression(object context, ICAEPropertyValue independent, object unused)
        {
            using (DataTable table = new DataTable())
            {
                table.Locale = CultureInfo.InvariantCulture;
                table.Columns.Add(Caerep.Child(_Node, "Independent").Trim(), typeof(double));
                table.Columns.Add("result", typeof(double), Caerep.Child(_Node, "Expression"));
                DataRow row = table.NewRow();
                row[0] = Convert.ToDouble(independent.Value, CultureInfo.InvariantCulture);
                table.Rows.Add(row);
                return new CAEPropertyValue(Convert.ToDouble(table.Rows[0]["result"], CultureInfo.InvariantCulture), independent.Units);
            }
        }
    }

    /// <summary>Imported thickness: LoadVariation { NodeIds, Values } fills the ThicknessValue map.</summary>
    public class CAEExternalThicknessRep : CAEObject, ICAEExternalThicknessRep
    {
        public CAEExternalThicknessRep(XmlNode node) : base(node) { }

        public void fillFromLoadVariation(int unitSystem)
        {
            XmlNode variation = _Node.SelectSingleNode("LoadVariation");
            string[] ids = Caerep.List(Caerep.Child(variation, "NodeIds"));
            string[] values = Caerep.List(Caerep.Child(variation, "Values"));
            CAEPropertyValue map = new CAEPropertyValue(null, "");
            for (int i = 0; i < ids.Length; i++)
                map.SetItem(ids[i], Caerep.Number(values[i]));
            _Set["ThicknessValue"] = map;
        }
    }

    public class CAEPoint3D : ICAEPoint3D
    {
        private readonly double[] _Xyz = new double[3];
        public void setComponent(_eANS_Directions direction, double value) { _Xyz[(int)direction] = value; }
        public double getComponent(_eANS_Directions direction) { return _Xyz[(int)direction]; }
    }

    /// <summary>
    /// Coordinate system: IsGlobal, Type (Cartesian or Cylindrical), Matrix3X3 { Row0 = x axis,
    /// Row1 = y axis } and DSGePoint3d { Coordinates = origin }.
    /// </summary>
    public class CAECoordinateSystemRep : CAEObject, ICAECoordinateSystemRep
    {
        public CAECoordinateSystemRep(XmlNode node) : base(node) { }

        public bool IsGlobal { get { return Caerep.Child(_Node, "IsGlobal").Trim() == "true"; } }
        public string Type { get { string type = Caerep.Child(_Node, "Type").Trim(); return type == "" ? "Cartesian" : type; } }

        private double[] Vector(string path, double[] fallback)
        {
            string text = Caerep.Child(_Node, path);
            return text == "" ? fallback : Caerep.List(text).Select(Caerep.Number).ToArray();
        }

        public ICAEPoint3D worldToLocalByPoint3D(ICAEPoint3D world)
        {
            double[] x = Vector("Matrix3X3/Row0", new double[] { 1, 0, 0 });
            double[] y = Vector("Matrix3X3/Row1", new double[] { 0, 1, 0 });
            double[] o = Vector("DSGePoint3d/Coordinates", new double[] { 0, 0, 0 });
            double[] z = { x[1] * y[2] - x[2] * y[1], x[2] * y[0] - x[0] * y[2], x[0] * y[1] - x[1] * y[0] };
            double[] d = new double[3];
            for (int i = 0; i < 3; i++)
                d[i] = world.getComponent((_eANS_Directions)i) - o[i];
            double lx = d[0] * x[0] + d[1] * x[1] + d[2] * x[2];
            double ly = d[0] * y[0] + d[1] * y[1] + d[2] * y[2];
            double lz = d[0] * z[0] + d[1] * z[1] + d[2] * z[2];
            CAEPoint3D local = new CAEPoint3D();
            if (Type == "Cylindrical")
            {
                local.setComponent(_eANS_Directions.eANS_X, Math.Sqrt(lx * lx + ly * ly));
                local.setComponent(_eANS_Directions.eANS_Y, Math.Atan2(ly, lx) * 180.0 / Math.PI);
            }
            else
            {
                local.setComponent(_eANS_Directions.eANS_X, lx);
                local.setComponent(_eANS_Directions.eANS_Y, ly);
            }
            local.setComponent(_eANS_Directions.eANS_Z, lz);
            return local;
        }
    }

    /// <summary>A remote point made by the factory; it only holds its location.</summary>
    public class CAERemotePointRep : ICAEObject, ICAERemotePointRep
    {
        private readonly CAEPoint3D _Location = new CAEPoint3D();
        public void set_LocationX(string units, double value) { _Location.setComponent(_eANS_Directions.eANS_X, value); }
        public void set_LocationY(string units, double value) { _Location.setComponent(_eANS_Directions.eANS_Y, value); }
        public void set_LocationZ(string units, double value) { _Location.setComponent(_eANS_Directions.eANS_Z, value); }
        public ICAEPoint3D getLocation() { return _Location; }
        public ICAEPropertyValue getProperty(string name) { return null; }
        public ICAEObject getChildByType(string type) { return null; }
    }

    public class CAEFactory : ICAEFactory
    {
        public ICAEIdentity createCAEIdentity(string type, string name, uint id) { return new CAEIdentity(type, id); }

        public object createCAEObject(ICAEIdentity identity)
        {
            if (identity.Type != "RemotePointRep")
                throw new NotSupportedException("The CAE database stand-in makes only RemotePointRep objects");
            return new CAERemotePointRep();
        }

        public ICAEPropertyValue createCAEPropertyValueByDouble(double value, string quantity, string units)
        {
            return new CAEPropertyValue(value, units);
        }
    }

    public class CAEDatabase : ICAEDatabase
    {
        private XmlDocument _Doc;
        private uint _NextId;

        public void resume(string path)
        {
            _Doc = new XmlDocument();
            _Doc.Load(path);
            _NextId = 1 + _Doc.SelectNodes("//*[@ObjId]").Cast<XmlNode>()
                .Select(n => { uint id; return uint.TryParse(n.Attributes["ObjId"].Value, out id) ? id : 0u; })
                .DefaultIfEmpty(0u).Max();
        }

        public ICAEObject getCAERep() { return new CAEObject(_Doc.DocumentElement); }

        public ICAEFactory getFactory() { return new CAEFactory(); }

        /// <summary>An id no caerep object uses; each call gives a new one.</summary>
        public uint NextId { get { return _NextId++; } }

        /// <summary>The caerep element with the identity's tag and ObjId, or null.</summary>
        public ICAEObject getObject(ICAEIdentity identity)
        {
            if (identity == null)
                return null;
            XmlNode node = _Doc.SelectSingleNode("//" + identity.Type + "[@ObjId='" + identity.Id + "']");
            if (node == null)
                return null;
            if (identity.Type == "CoordinateSystemRep")
                return new CAECoordinateSystemRep(node);
            if (identity.Type == "ExternalThickness")
                return new CAEExternalThicknessRep(node);
            return new CAEObject(node);
        }
    }

    public class CAEMeshEntity : ICAEMeshEntity { public int Id { get; set; } }

    public class CAEMeshEntities : ICAEMeshEntities
    {
        private readonly CAEMeshEntity[] _Items;
        public CAEMeshEntities(IEnumerable<int> ids) { _Items = ids.Select(id => new CAEMeshEntity { Id = id }).ToArray(); }
        public uint Count { get { return (uint)_Items.Length; } }
        public ICAEMeshEntity this[uint index] { get { return _Items[index]; } }
    }

    public class CAEScoping : ICAEScoping
    {
        public ICAEMeshEntities Elements { get; set; }
        public ICAEMeshEntities Nodes { get; set; }
    }

    /// <summary>
    /// Resolves a scoping id to the ElementIds and NodeIds lists of the caerep's ScopingRep with
    /// that ObjId; an id with no ScopingRep gives an empty scoping.
    /// </summary>
    public class CAEReferenceManager : ICAEReferenceManager
    {
        private XmlNode _Rep;

        public void Consume(ICAEObject caeRep)
        {
            _Rep = ((CAEObject)caeRep).Node;
        }

        public void Clear() { _Rep = null; }

        public ICAEScoping Scope(string scopingId)
        {
            XmlNode scoping = _Rep.SelectSingleNode("//ScopingRep[@ObjId='" + scopingId + "']");
            return new CAEScoping
            {
                Elements = new CAEMeshEntities(Caerep.List(Caerep.Child(scoping, "ElementIds")).Select(int.Parse)),
                Nodes = new CAEMeshEntities(Caerep.List(Caerep.Child(scoping, "NodeIds")).Select(int.Parse))
            };
        }
    }
}
