/*
 * Loads a CaeRep XML document once, in the constructor, and answers lookups against it. It can
 * return the first text of a tag, a child of a tag, or a child of the element that carries a given
 * ObjId attribute, and it splits comma-separated vectors into string arrays. The constructor also
 * writes a fresh solve.out when asked, opens the script log that WriteToLogInternal writes to and
 * UnInit closes, and reads paths and the unit setting from the document. ResolveBodyToSections
 * must run before getShellThickness or getSectiondata return anything, because it fills the shell
 * thickness list and the per-body beam section table. The remaining lookups keep no cache and
 * rescan the document on every call.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Ansys.Common.Interop;
using Ansys.Common.Interop.AnsysWB;
using Ansys.Common.Interop.CAERepObjects;
using System.Collections;


// This class divide the ResultsHelper to solver specific....
// Wrapper on CaeRep to reduce api complexity
namespace Ans.Simulation.DesignAssessmentAssembly
{

    /// <summary>
    /// Minimal class to provide access to the class, base functionality, and internal data definitions.
    /// </summary>
    public class Helper_Base : System.MarshalByRefObject
    {
        /// <summary>
        /// Starts at 1. SetDisplayDeprecatedWarnings stores only 2 or 0, so a getter result of 1
        /// means that setter has not been called yet.
        /// </summary>
        private int _DisplayDeprecatedWarnings = 1;
        /// <summary>
        /// Starts at 1. SetDisplayWarningLevel overwrites it with any int, so nothing here limits
        /// its range.
        /// </summary>
        private int _DisplayWarningLevel = 1;

        /// <summary>
        /// Method to set a flag if Design Assessment should throw exceptions for deprecated warnings.
        /// </summary>
        public void SetDisplayDeprecatedWarnings(bool display)
        {
            // A true argument maps to 2 and a false argument maps to 0.
            // getDisplayDeprecatedWarnings returns this int, not a bool.
            if (display)
            {
                _DisplayDeprecatedWarnings = 2;
            }
            else
            {
                _DisplayDeprecatedWarnings = 0;
            }
        }

        /// <summary>
        /// Method to set the display level for warnings that we throw.
        /// </summary>
        public void SetDisplayWarningLevel(int level)
        {
            // The level is stored as given, with no clamping, so zero and negative values are kept
            // unchanged.
            _DisplayWarningLevel = level;
        }

        /// <summary>
        /// Method to get if Design Assessment should throw exceptions for deprecated warnings.
        /// </summary>
        public int getDisplayDeprecatedWarnings()
        {
            // Returns 1, 2 or 0: 1 before any call to SetDisplayDeprecatedWarnings, and otherwise
            // the value mapped from its last argument.
            return (_DisplayDeprecatedWarnings);
        }

        /// <summary>
        /// Method to get the display level for warnings that we throw.
        /// </summary>
        public int getDisplayWarningLevel()
        {
            return (_DisplayWarningLevel);
        }

        /// <summary>
        /// Releases the script log writer opened by the constructor. The constructor's catch block
        /// calls it on a failed build. After this call _fStream is null, so WriteToLogInternal must
        /// not be called again.
        /// </summary>
        public void UnInit()
        {
            if (_fStream != null)
            {
                _fStream.Close();
                _fStream.Dispose();
                // Clearing the field makes a second UnInit call do nothing, instead of closing an
                // already disposed writer.
                _fStream = null;
            }
        }

        /// <summary>
        /// Core constuctor for Base Helper
        /// </summary>
        /// <param name="cPath">The path to the CaeRep</param> 
        /// <param name="SolverOutputPath">The path of the script output</param> 
        /// <param name="solverPath">The directory of the solver output</param> 
        /// <param name="IsSolve">True if the solver log file should be created.</param> 
        public Helper_Base(string cPath, string SolverOutputPath, string solverPath, bool IsSolve)
        {
            // getLastError returns this field. No member shown here assigns it after this line, so
            // it stays empty unless derived code sets it.
            _lastError = "";                // initialize error tracking

            _CaeRepPath = cPath;

            // The solver log path is built by plain concatenation with the platform separator. For
            // example, solverPath "run" gives "run/solve.out" on a system whose separator is '/'.
            // A trailing separator in solverPath would give a doubled separator.
            _SolverOut = solverPath + Path.DirectorySeparatorChar + "solve.out";

            // create the solver file
            if (IsSolve)
            {
                // File.CreateText truncates any existing solve.out. The header line is flushed and
                // the writer is closed at once, so the helper keeps no handle on this file. When
                // IsSolve is false, the file is neither created nor touched.
                StreamWriter w8 = File.CreateText(_SolverOut);
                w8.WriteLine("Design Assessment log file for external solve process.  This may be overwritten.");
                w8.Flush();
                w8.Close();
                w8.Dispose();
            }

            _ScriptOut = SolverOutputPath;
            // The script log is opened, and truncated, before the XML is parsed. This is why the
            // catch block below has to close it when parsing or a lookup throws.
            _fStream = File.CreateText(_ScriptOut);


            // Everything that can fail while reading the CaeRep is inside this try block. That
            // covers the load, the tag lookups and the integer conversion of the units.
            try
            {
                // Load the CaeRep XML doc
                _CaeRepDoc = LoadXML(cPath);

                // LoadXML returns null only if DAAssemblyException.GenerateError returns instead
                // of throwing. In that case the paths and _Units keep their default values, null
                // and 0.
                if (_CaeRepDoc != null)
                {
                    // findVal returns an empty string for a missing tag, so each of these paths is
                    // "" rather than null when its tag is absent.
                    _GeomPath = findVal("GeometrySource");
                    _ResultPath = findVal("ScratchSolverFilesDirectory");
                    _FinalResultPath = findVal("SolverFilesDirectory");

                    // When no scratch directory is recorded, results are read from the final
                    // solver directory. For example, ScratchSolverFilesDirectory empty and
                    // SolverFilesDirectory "out" gives _ResultPath "out".
                    if (_ResultPath == "")
                    {
                        _ResultPath = _FinalResultPath;
                    }

                    // Only the first comma-separated entry of the Units vector is used, so "3,7"
                    // gives 3. A missing tag yields {""}, and Convert.ToInt32("") throws
                    // FormatException, which sends control to the catch block below.
                    _Units = Convert.ToInt32(findChildVector("DASolutionCombination", "Units")[0]);
                }
            }
            catch
            {
                // No helper is built, so no UnInit can follow: the log is closed here.
                UnInit();
                // A bare throw rethrows the original exception with its stack trace, after the log
                // has been closed.
                throw;
            }

            // The host references are always null when construction finishes. Any later value has
            // to come from code outside this class.
            _WBHost = null;
            _WBHostObject = null;
        }

        /// <summary>
        /// The parent, the mesh data and the results helper are not set by the constructor. Each
        /// getter returns null until its setter, or a derived class for _ResultsHelper, has
        /// assigned it.
        /// </summary>
        internal void setParent(DesignAssessment parent)
        {
            _DesignAssessment = parent;
        }
        internal DesignAssessment getParent()
        {
            return _DesignAssessment;
        }
        /// <summary>
        /// The helper stores only the reference to the mesh data object, so changes made through
        /// that object are visible from getGeometryMeshData.
        /// </summary>
        internal void setMeshRef(GeometryMeshDataClass inGeometryMeshData)
        {
            _GeometryMeshData = inGeometryMeshData;
        }
        internal GeometryMeshDataClass getGeometryMeshData()
        {
            return _GeometryMeshData;
        }
        /// <summary>
        /// _ResultsHelper is protected and is never assigned in this class, so this returns null
        /// unless a derived type sets it.
        /// </summary>
        internal ResultsHelper getResultsHelper()
        {
            return _ResultsHelper;
        }


        /// <summary>
        /// Core loader function for xml
        /// </summary>
        /// <param name="filePath">The file path to the CaeRep</param> 
        private XmlDocument LoadXML(string filePath)
        {
            // XmlDocument.Load reads and parses the whole file into memory. All later lookups work
            // on this in-memory tree, so edits to the file after construction are not seen.
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(filePath);
                return (doc);
            }
            catch (Exception e)
            {
                // The path is passed with the exception for error reporting. Whether execution
                // continues past this call depends on GenerateError. If it returns, the method
                // falls through to return null.
                DAAssemblyException.GenerateError(e, new string[] { filePath });
            }
            return null;
        }

        /// <summary>
        /// Core utility function for finding tags in CaeRep.
        /// </summary>
        /// <param name="Tag">The tag name to find</param> 
        internal string findVal(string Tag)
        {
            // GetElementsByTagName searches the whole document in document order. The first
            // matching element that has any child wins, and its first child's Value is returned.
            // For example, <GeometrySource>geo</GeometrySource> gives "geo". When no matching
            // element has a child, the result is "".
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(Tag);

            foreach (XmlNode dNode in DocNodes)
            {
                // Empty elements such as <Tag/> are skipped, so a later non-empty element with the
                // same name can still supply the value.
                if (dNode.FirstChild != null)
                {
                    return (dNode.FirstChild.Value.ToString());
                }
            }

            return ("");
        }

        /// <summary>
        /// Core utility function for finding tags in CaeRep.
        /// </summary>
        /// <param name="Tag">The tag name to find</param> 
        internal string findChildVal(string ParentTag, string childTag)
        {
            // Only direct children of ParentTag elements are checked, never deeper descendants.
            // ParentTag elements are tried in document order, and the first childTag child with
            // content wins. If none qualifies, the result is "".
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(ParentTag);

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        // Empty childTag elements are skipped, so the search moves on to later
                        // siblings and later parents.
                        if (dCNode.Name == childTag && dCNode.FirstChild != null)
                        {
                            return (dCNode.FirstChild.Value.ToString());
                        }
                    }
                }
            }

            return ("");

        }



        /// <summary>
        /// Depth-first pre-order search: the node itself is checked before its children, and
        /// children are checked in order. The ObjId comparison is an exact string match, so "07"
        /// does not match "7".
        /// </summary>
        private XmlNode findNodeByObjIDInChildren(string ID, XmlNode node)
        {

            // Text and comment nodes have a null Attributes collection. This guard lets the
            // recursion pass through them.
            if (node.Attributes != null)
            {
                foreach (XmlAttribute atrb in node.Attributes)
                {
                    if (atrb.Name == "ObjId")
                    {
                        if (atrb.Value.ToString() == ID)
                        {
                            return node;
                        }
                    }
                }
            }

            // The first match found in any child subtree is returned at once, so siblings after it
            // are never searched.
            if (node.HasChildNodes)
            {
                foreach (XmlNode dNode in node.ChildNodes)
                {
                    XmlNode TempNode = findNodeByObjIDInChildren(ID, dNode);
                    if (TempNode != null)
                    {
                        return TempNode;
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// The search starts from the document's top-level nodes, such as the XML declaration and
        /// the root element, so every element in the tree is reachable. Each call walks the tree
        /// from the start, so the cost grows with the document size on every lookup.
        /// </summary>
        private XmlNode findNodeByObjID(string ID)
        {
            XmlNodeList DocNodes = _CaeRepDoc.ChildNodes;

            foreach (XmlNode dNode in DocNodes)
            {
                XmlNode TempNode = findNodeByObjIDInChildren(ID, dNode);
                if (TempNode != null)
                {
                    return TempNode;
                }
            }

            return null;
        }


        /// <summary>
        /// Reads one named child of the element whose ObjId equals ParentID. Only the first child
        /// with that name is considered. If it has no text, "" is returned without looking at later
        /// siblings of the same name.
        /// </summary>
        internal string findChildValByID(string ParentID, string childTag)
        {
            XmlNode InNode = findNodeByObjID(ParentID);

            if (InNode != null)
            {
                if (InNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in InNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            // Both checks are needed. An empty element has no FirstChild, and an
                            // element whose first child is another element has a null Value.
                            if ((dCNode.FirstChild != null) && (dCNode.FirstChild.Value != null))
                                return (dCNode.FirstChild.Value.ToString());
                            else
                                return ("");
                        }
                    }
                }
            }

            return ("");

        }

        /// <summary>
        /// Works on an already located node, so no document search is made. A null node or a
        /// missing child gives "". A matching child is expected to hold a text node, because its
        /// FirstChild is read without a null check.
        /// </summary>
        internal string findChildValfromNode(XmlNode node, string childTag)
        {
            if (node != null)
            {
                if (node.HasChildNodes)
                {
                    foreach (XmlNode dCNode in node.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            return (dCNode.FirstChild.Value.ToString());
                        }
                    }
                }
            }
            return ("");

        }

        /// <summary>
        /// Same lookup as findChildValfromNode, with the text split on commas and not trimmed. For
        /// example, "1,2,3" gives {"1","2","3"}. A null node or a missing child gives the
        /// one-element array {""}, so callers indexing past [0] need the child to be present.
        /// </summary>
        internal string[] findChildVecfromNode(XmlNode node, string childTag)
        {
            char[] chars = { ',' };
            string val;
            string[] vals;

            if (node != null)
            {
                if (node.HasChildNodes)
                {
                    foreach (XmlNode dCNode in node.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            val = dCNode.FirstChild.Value.ToString();
                            vals = val.Split(chars);
                            return (vals);
                        }
                    }
                }
            }
            return new string[] { "" };
        }

        /// <summary>
        /// Returns the element itself rather than its text, so callers can run further child
        /// lookups on it. This is how ResolveBodyToSections reaches a section's dimension fields.
        /// </summary>
        internal XmlNode findChildNodelByID(string ParentID, string childTag)
        {
            XmlNode InNode = findNodeByObjID(ParentID);

            if (InNode != null)
            {
                if (InNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in InNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            return dCNode;
                        }
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Returns the PropType attribute of the first childTag child that has one, searching
        /// ParentTag elements in document order. A matching child without PropType does not stop
        /// the search, and it continues with later children and parents.
        /// </summary>
        internal string findChildValType(string ParentTag, string childTag)
        {
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(ParentTag);

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            foreach (XmlAttribute atrb in dCNode.Attributes)
                            {
                                if (atrb.Name == "PropType")
                                {
                                    return (atrb.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return ("");

        }

        /// <summary>
        /// Same as findChildValType, but limited to the children of the single element whose ObjId
        /// equals ParentID. The result is "" when that element, the child or the attribute is
        /// missing.
        /// </summary>
        internal string findChildValTypeByID(string ParentID, string childTag)
        {
            XmlNode InNode = findNodeByObjID(ParentID);

            if (InNode != null)
            {
                if (InNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in InNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            foreach (XmlAttribute atrb in dCNode.Attributes)
                            {
                                if (atrb.Name == "PropType")
                                {
                                    return (atrb.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return ("");
        }
        /// <summary>
        /// Core utility function for finding tags in CaeRep.
        /// </summary>
        /// <param name="Tag">The tag name to find</param> 
        internal string[] findChildVector(string ParentTag, string childTag)
        {
            // Same search as findChildVal: the first childTag child with content under any
            // ParentTag element, in document order. Its text is split on commas, so "a,b" gives
            // {"a","b"}. When nothing is found, the result is {""}, which has a length of 1, not
            // 0.
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(ParentTag);
            char[] chars = { ',' };

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag && dCNode.FirstChild != null)
                        {
                            string val = dCNode.FirstChild.Value.ToString();
                            string[] vals = val.Split(chars);
                            return (vals);
                        }
                    }
                }
            }

            return new string[] { "" };
        }

        /// <summary>
        /// Returns, in ascending order, every index at which vals equals compare. For example, vals
        /// {"5","7","5"} and compare "5" give {0,2}. The first pass fills an array sized to the
        /// worst case, and the second pass copies only the hits into an array of exact length. No
        /// match gives an empty array.
        /// </summary>
        private int[] getPos(string[] vals, string compare)
        {
            int[] ret = new int[vals.Length];
            int idx = 0;

            for (int ii = 0; ii < vals.Length; ii++)
            {
                if (vals[ii] == compare)
                {
                    ret[idx] = ii;
                    idx = idx + 1;
                }
            }
            int[] ret2 = new int[idx];

            for (int ii = 0; ii < idx; ii++)
            {
                ret2[ii] = ret[ii];
            }

            return ret2;
        }

        /// <summary>
        /// Treats the sub and childTag vectors under ParentTag as parallel columns. It returns the
        /// childTag entries at every position where the sub entry equals subval. For example,
        /// Scoping "3,4,3", RefValue "a,b,c" and subval "3" give {"a","c"}. If subval matches
        /// nowhere, the result is an empty array. If no childTag element is found, the result is
        /// {""}.
        /// </summary>
        internal string[] findReferenceData(string ParentTag, string childTag, string sub, string subval)
        {
            char[] chars = { ',' };
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(ParentTag);
            string val;
            string[] vals;
            // The key column comes from the first ParentTag element that holds sub. The value
            // column comes from the first one that holds childTag. The two columns must line up
            // position by position, and the value column must be at least as long as the highest
            // matching position.
            string[] subvals = findChildVector(ParentTag, sub);

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == childTag)
                        {
                            int[] vat = getPos(subvals, subval);
                            if (dCNode.FirstChild != null)
                            {
                                val = dCNode.FirstChild.Value.ToString();

                                vals = val.Split(chars);

                                // The length of the result equals the number of matching
                                // positions, so a single match gives a one-element array.
                                int cnt = vat.Length;
                                string[] retval = new string[cnt];

                                for (int ii = 0; ii < cnt; ii++)
                                {
                                    int pos = vat[ii];
                                    retval[ii] = vals[pos];
                                }

                                return (retval);
                            }
                        }
                    }
                }
            }

            return new string[] { "" };
        }

        /// <summary>
        /// Split vector refence data.
        /// </summary>
        /// <param name="Tag">The tag name to find</param> 
        internal string[] findVector(string Tag)
        {
            // findVal gives "" for a missing tag, and "".Split gives {""}. The result therefore
            // has at least one element.
            string val = findVal(Tag);
            char[] chars = { ',' };

            string[] vals = val.Split(chars);

            return (vals);
        }

        /// <summary>
        /// Core utility function for finding tags in CaeRep.
        /// </summary>
        /// <param name="TagName">The tag name to find</param> 
        internal string[] findDAGroupIDs(string TagName)
        {
            // The result has one slot per matching element, in document order. The index advances
            // even when an element has no ObjId, so that slot stays null and later slots keep
            // their positions. For example, elements with ObjIds 4, none and 9 give {"4", null,
            // "9"}.
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(TagName);
            string[] res = new string[DocNodes.Count];

            int idx = 0;

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.Attributes != null)
                {
                    foreach (XmlAttribute atrb in dNode.Attributes)
                    {
                        if (atrb.Name == "ObjId")
                        {
                            // If an element somehow carried several ObjId attributes, the last one
                            // would be kept. In practice this is the single ObjId.
                            res[idx] = atrb.Value.ToString();
                        }
                    }
                }
                idx = idx + 1;
            }
            return (res);
        }

        /// <summary>
        /// Core utility function for finding tags in CaeRep.
        /// </summary>
        /// <param name="TagName">The tag name to find</param> 
        internal string[] findDAAttributeIDs(string GroupID, string TagName)
        {
            // Collects the ObjIds of TagName elements whose parent's ObjId equals GroupID. The
            // array is sized to all TagName elements in the document, so it can be longer than the
            // number of ids collected. For example, three such elements with two of them under
            // group "10", holding ids 12 and 11, give {"11","12",null}.
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(TagName);
            string[] res = new string[DocNodes.Count];
            List<int> IDS = new List<int>();

            int idx = 0;

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.Attributes != null)
                {
                    // The membership test reads the parent's attributes, while the ids themselves
                    // come from the element's own attributes.
                    foreach (XmlAttribute atrb in dNode.ParentNode.Attributes)
                    {
                        if (atrb.Name == "ObjId")
                        {
                            if (GroupID.Equals(atrb.Value.ToString()))
                            {
                                foreach (XmlAttribute atrb2 in dNode.Attributes)
                                {
                                    if (atrb2.Name == "ObjId")
                                    {
                                        // The ObjIds must be integer text, because a non-numeric
                                        // id makes Convert.ToInt32 throw.
                                        IDS.Add(Convert.ToInt32(atrb2.Value.ToString()));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Sorting as integers puts 9 before 10. A string sort would put "10" first.
            IDS.Sort();


            foreach (int ID in IDS) // keys in ascending order
            {
                // Filled from index 0 upward. Any slots beyond the collected count keep their
                // default null.
                res[idx] = ID.ToString();
                idx = idx + 1;
            }




            return (res);
        }

        /// <summary>
        /// Core function to resolve internal mesh references to analysis system thickness sections
        /// </summary>
        internal double getUnderlyingBodyThickness(uint bodyId)
        {
            // Looks up the thickness of one body. Each BodyAttributes child of a PartAttributes
            // element is matched on its ProtoReferenceId. A missing body or an empty Thickness
            // leaves the result at 0.0.
            string StrBodyAttributes = "BodyAttributes";
            string StrPartAttributes = "PartAttributes";
            string StrProtoReferenceId = "ProtoReferenceId";
            string StrThickness = "Thickness";
            double retval = 0.0;

            uint tmpBodyId = 0;

            // Every BodyAttributes child is converted to uint as it is scanned, so each one is
            // expected to carry a numeric ProtoReferenceId.
            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(StrPartAttributes);

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {


                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == StrBodyAttributes)
                        {
                            tmpBodyId = Convert.ToUInt32(findChildValfromNode(dCNode, StrProtoReferenceId));
                            if (bodyId == tmpBodyId)
                            {
                                string thickness = findChildValfromNode(dCNode, StrThickness);
                                if (thickness == "")
                                {
                                    // A break leaves only the loop over the current PartAttributes
                                    // element's children. Later PartAttributes elements are still
                                    // scanned, so a later entry with the same body id would
                                    // replace the value.
                                    break;
                                }
                                retval = Convert.ToDouble(thickness);
                                break;
                            }
                        }
                    }
                }
            }

            return (retval);
        }

        /// <summary>
        /// Builds a map from body id to the PartId of the PartAttributes element that contains the
        /// body. Key 0 is used for the number of PartId elements seen. For example, part 1 with
        /// body 5 and part 2 with bodies 6 and 7 give {0:2, 5:1, 6:2, 7:2}.
        /// </summary>
        internal SortedList<uint, uint> getPartsToBodies()
        {
            SortedList<uint, uint> retval = new SortedList<uint, uint>();
            string StrBodyAttributes = "BodyAttributes";
            string StrPartAttributes = "PartAttributes";
            string StrProtoReferenceId = "ProtoReferenceId";
            string StrPartId = "PartId";

            uint tmpBodyId = 0;
            uint tmpPartId = 0;
            uint cnt = 0;

            XmlNodeList DocNodes = _CaeRepDoc.GetElementsByTagName(StrPartAttributes);

            foreach (XmlNode dNode in DocNodes)
            {
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        // This first pass over the children finds the part id before any body is
                        // recorded, so child order inside PartAttributes does not matter. If
                        // several PartId children exist, the last one is used.
                        if (dCNode.Name == StrPartId)
                        {
                            tmpPartId = Convert.ToUInt32(dCNode.FirstChild.Value.ToString());
                            cnt += 1;
                        }
                    }


                    // SortedList.Add throws on a duplicate key. Each body id must therefore appear
                    // once in the whole document, and must not be 0, because key 0 is added last
                    // for the count.
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == StrBodyAttributes)
                        {
                            tmpBodyId = Convert.ToUInt32(findChildValfromNode(dCNode, StrProtoReferenceId));
                            retval.Add(tmpBodyId, tmpPartId);
                        }
                    }

                }
            }

            // The count goes under key 0, so callers have to skip key 0 when they walk the body
            // entries.
            retval.Add(0, cnt);

            return (retval);
        }
        internal ShellThickness[] getShellThickness()
        {
            // ToArray returns a new array filled from the list as it stands now, so later list
            // changes do not affect an array already returned. Before ResolveBodyToSections has
            // run, the array is empty.
            return (ShellThicknessList.ToArray());
        }

        /// <summary>
        /// Holds the regular shells first and the imported external-thickness shells after them.
        /// ResolveBodyToSections clears and refills it on each call.
        /// </summary>
        private List<ShellThickness> ShellThicknessList = new List<ShellThickness>();


        private void setShellGeometryMeshDataID(ref ShellThickness newShell, XmlNode node, string Scoping)
        {
            // The Scoping child holds a selection id. When the child is absent or empty, the shell
            // gets no geometry/mesh ids.
            string Selections = findChildValfromNode(node, Scoping);  //Get the Scoping ref ID                
            if (Selections != "")
            {
                // Values come from the RefValue column at every position where the Scoping column
                // equals the selection id. No values, or an empty first value, means nothing
                // matched, and the ids are then left unset.
                string[] values = findReferenceData("ReferenceDataRep", "RefValue", Scoping, Selections); //Get Body names one by one from referenced data by selection ID
                if (values.Length > 0 && values[0].Length > 0)
                {
                    newShell.setGeometryMeshDataID(values);
                }
            }
        }


        /// <summary>
        /// Finds the first CoordinateSystemRep whose Caption exactly equals CSName, case-sensitive,
        /// and returns its SolverCoordNumber as an int. If the name is not found or the number is
        /// missing, GenerateError is called, and 0 is returned if that call returns.
        /// </summary>
        internal int GetCoordinateSystemNumber(string CSName)
        {
            XmlNodeList docNodes = _CaeRepDoc.GetElementsByTagName("CoordinateSystemRep");

            XmlNode foundNode = null;

            foreach (XmlNode dnode in docNodes)
            {
                if (dnode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dnode.ChildNodes)
                    {
                        if (dCNode.Name == "Caption")
                        {
                            if (dCNode.FirstChild != null)
                            {
                                if (dCNode.FirstChild.Value != null)
                                {
                                    string val = dCNode.FirstChild.Value.ToString();
                                    // The first caption match ends the inner loop. The check after
                                    // that loop then ends the outer loop, so later systems with
                                    // the same caption are ignored.
                                    if (val == CSName)
                                    {
                                        foundNode = dnode;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (foundNode != null)
                    break;
            }

            if (foundNode != null)
            {
                foreach (XmlNode dCNode in foundNode.ChildNodes)
                {
                    if (dCNode.Name == "SolverCoordNumber")
                    {
                        if (dCNode.FirstChild != null)
                        {
                            if (dCNode.FirstChild.Value != null)
                            {
                                string val = dCNode.FirstChild.Value.ToString();
                                // The value must be integer text, otherwise Convert.ToInt32
                                // throws.
                                int ivalue = Convert.ToInt32(val);
                                return ivalue;
                            }
                        }
                    }
                }
            }

            // This point is also reached when the system exists but has no usable
            // SolverCoordNumber child, so the message reports it as an invalid name in that case
            // too.
            DAAssemblyException.GenerateError("Invalid coordinate system name: " + CSName);
            return 0;
        }

        internal double[] GetCoordinateSystemXY(string CSName)
        {
            // Layout of the result: [0..2] is Row0, [3..5] is Row1 and [6..8] is the point's
            // Coordinates. No third matrix row is read. For example, Row0 "1,0,0", Row1 "0,1,0"
            // and Coordinates "5,0,0" give {1,0,0,0,1,0,5,0,0}.
            double[] matrix = new double[9] { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            XmlNodeList docNodes = _CaeRepDoc.GetElementsByTagName("CoordinateSystemRep");
            XmlNode foundNode = null;

            foreach (XmlNode dnode in docNodes)
            {
                if (dnode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dnode.ChildNodes)
                    {
                        if (dCNode.Name == "Caption")
                        {
                            if (dCNode.FirstChild != null)
                            {
                                if (dCNode.FirstChild.Value != null)
                                {
                                    string val = dCNode.FirstChild.Value.ToString();
                                    if (val == CSName)
                                    {
                                        foundNode = dnode;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (foundNode != null)
                    break;
            }

            if (foundNode != null)
            {

                if (foundNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in foundNode.ChildNodes)
                    {
                        if (dCNode.Name == "Matrix3X3")
                        {
                            // Each row needs at least three comma-separated numbers. If the
                            // Matrix3X3 child is absent altogether, entries 0 to 5 stay zero.
                            string[] row0 = findChildVecfromNode(dCNode, "Row0");
                            matrix[0] = Convert.ToDouble(row0[0]);
                            matrix[1] = Convert.ToDouble(row0[1]);
                            matrix[2] = Convert.ToDouble(row0[2]);

                            string[] row1 = findChildVecfromNode(dCNode, "Row1");
                            matrix[3] = Convert.ToDouble(row1[0]);
                            matrix[4] = Convert.ToDouble(row1[1]);
                            matrix[5] = Convert.ToDouble(row1[2]);
                        }
                        // If there is no DSGePoint3d child, entries 6 to 8 stay zero.
                        if (dCNode.Name == "DSGePoint3d")
                        {
                            string[] coord = findChildVecfromNode(dCNode, "Coordinates");
                            matrix[6] = Convert.ToDouble(coord[0]);
                            matrix[7] = Convert.ToDouble(coord[1]);
                            matrix[8] = Convert.ToDouble(coord[2]);
                        }
                    }
                }
            }
            else
            {
                // When the name is not found, the all-zero matrix is returned if GenerateError
                // returns.
                DAAssemblyException.GenerateError("Invalid coordinate system name: " + CSName);
            }


            return matrix;
        }




        /// <summary>
        /// Core function to convert the underlying sections to body thickness definitions.  
        /// This function resolves internal mesh references to analysis system thickness sections
        /// </summary>
        internal void ResolveBodyToSections()
        {
            // Rebuilds the body-to-section map from scratch. It is filled in the last phase below,
            // after the shell thickness phases.
            _SectionToBody = new SortedList<uint, string>();  // Initialize the list

            // Clearing first means that calling this method again does not add the same shells
            // twice.
            ShellThicknessList.Clear();  // Initialize the list

            // now work through the lists...
            List<ShellThickness> ExternalThicknessList = new List<ShellThickness>();

            // The strings are CaeRep element names. GroupType and shellExternalThickness are also
            // used as the CAE identity type names in the database phase below.
            string GroupType = "ShellThickness";
            string shellExternalThickness = "ExternalThickness";
            string importedDataName = "Imported Thickness";
            string MatStr = "Thickness";
            string Scoping = "Scoping";

            string StrGeometryAttributes = "GeometryAttributes";

            // Phase one handles every ShellThickness element that has children. Each one becomes a
            // ShellThickness object keyed by its ObjId.
            XmlNodeList shellThicknesses = _CaeRepDoc.GetElementsByTagName(GroupType);


            foreach (XmlNode gnode in shellThicknesses)  //For all shell thickness structures
            {
                if (gnode.HasChildNodes)
                {
                    // A missing ObjId leaves the id at 0. The database lookup later uses that id
                    // to find the matching CAE object.
                    uint tmppid = 0;
                    foreach (XmlAttribute atrb in gnode.Attributes)
                    {
                        if (atrb.Name == "ObjId")
                        {
                            tmppid = Convert.ToUInt32(atrb.Value.ToString());
                            break;
                        }
                    }
                    // The cast requires the runtime object to be a Helper. When called on a plain
                    // Helper_Base instance, it throws InvalidCastException.
                    ShellThickness tmpshell = new ShellThickness((Helper)this, tmppid);

                    foreach (XmlNode cnode in gnode.ChildNodes)
                    {
                        // The Type attribute of the Thickness child selects how the value is set.
                        // Function passes its Expression text with a 0.0 base. For Table, a single
                        // value sets a constant thickness, for example "2.5" gives 2.5, and
                        // several values set nodal thickness with a 0.0 base. Any other type
                        // leaves the shell as constructed.
                        if (cnode.Name == MatStr)
                        {
                            string type = "";
                            foreach (XmlAttribute atrb in cnode.Attributes)
                            {
                                if (atrb.Name == "Type")
                                {
                                    type = atrb.Value.ToString();
                                    break;
                                }
                            }

                            // grab value and create it....
                            if (type == "Function")
                            {
                                // The expression text is passed on unparsed. findChildValfromNode
                                // gives "" when there is no Expression child.
                                string val = findChildValfromNode(cnode, "Expression");
                                tmpshell.setNodalFunction(Convert.ToDouble(0.0), val);
                            }
                            else if (type == "Table")
                            {
                                string[] vals = findChildVecfromNode(cnode, "Values");

                                if (vals.Length < 1)
                                {
                                    tmpshell = null;
                                }
                                else if (vals.Length > 1)
                                {
                                    // With several table values, only a 0.0 base is passed here.
                                    // The actual values are not passed to the shell at this step.
                                    tmpshell.setNodalThickness(Convert.ToDouble(0.0));
                                }
                                else
                                {
                                    tmpshell.setThickness(Convert.ToDouble(vals[0]));
                                }
                            }
                        }
                    }
                    // Only shells still present are scoped and listed. Scoping is applied before
                    // the shell is added, so every listed shell has had its ids set where a
                    // selection exists.
                    if (tmpshell != null)
                    {
                        setShellGeometryMeshDataID(ref tmpshell, gnode, Scoping);

                        ShellThicknessList.Add(tmpshell);
                    }
                }
            }

            // Phase two considers ExternalThickness elements. Only those with a Caption child
            // exactly equal to "Imported Thickness" are kept, in a separate list that is merged
            // later.
            XmlNodeList externalCaeNodes = _CaeRepDoc.GetElementsByTagName(shellExternalThickness);

            foreach (XmlNode dNode in externalCaeNodes)
            {
                // The flag is reset for each element, so one imported entry does not mark the ones
                // that follow.
                bool IsImportedData = false;

                // Look for imported data
                if (dNode.HasChildNodes)
                {
                    foreach (XmlNode dCNode in dNode.ChildNodes)
                    {
                        if (dCNode.Name == "Caption")
                        {
                            // The comparison is exact and case-sensitive. Each Caption child is
                            // expected to have a text node.
                            if (dCNode.FirstChild.Value.ToString() == importedDataName)
                            {
                                IsImportedData = true;
                                break;
                            }
                        }
                    }

                    if (IsImportedData)
                    {
                        uint tmppid = 0;
                        foreach (XmlAttribute atrb in dNode.Attributes)
                        {
                            if (atrb.Name == "ObjId")
                            {
                                tmppid = Convert.ToUInt32(atrb.Value.ToString());
                                break;
                            }
                        }
                        // Imported shells are keyed by the ExternalThickness element's own ObjId,
                        // which is also used later to build their CAE identity.
                        ShellThickness tmpshell = new ShellThickness((Helper)this, tmppid);

                        if (tmpshell != null)
                        {
                            setShellGeometryMeshDataID(ref tmpshell, dNode, Scoping);
                            // Imported shells get a nodal base of 0.0 after scoping. No value is
                            // read from the XML here.
                            tmpshell.setNodalThicknessByED(Convert.ToDouble(0.0));
                            ExternalThicknessList.Add(tmpshell);
                        }
                    }
                }
            }



            // The CAE database is opened only when at least one shell was found. It is resumed
            // from the same CaeRep path that the XML was loaded from, so both views describe the
            // same model.
            if ((ExternalThicknessList.Count > 0) || (ShellThicknessList.Count > 0))
            {
                CAEDatabase ExtDB = new CAEDatabase();
                ExtDB.resume(_CaeRepPath);
                ICAEFactory factory = ExtDB.getFactory();

                string HierarchyTag = "CoordinateSystemRep";

                // Each regular shell is matched to its CAE object and to the coordinate system
                // that object references.
                if (ShellThicknessList.Count > 0)
                {
                    XmlNodeList hierNodesShell = _CaeRepDoc.GetElementsByTagName(HierarchyTag);

                    foreach (ShellThickness shell in ShellThicknessList)
                    {
                        // The identity is built from the shell's id with GroupType as both type
                        // strings. This must match how the database registers ShellThickness
                        // objects.
                        uint hid = shell.ShellThicknessDA_id();
                        ICAEIdentity shellId = factory.createCAEIdentity(GroupType, GroupType, hid);
                        ICAEObject shellcae = ExtDB.getObject(shellId);

                        ICAEPropertyValue propCSid = shellcae.getProperty("RefCoordSysId");

                        ICAEObject hierarchyobj = null;
                        ICAEIdentity hierarchyId = null;

                        // A RefCoordSysId of zero skips the search, so that shell gets no addCAE
                        // call.
                        if (!Convert.ToUInt32(propCSid.Value).Equals(0u))
                        {
                            // The search is for the CoordinateSystemRep whose ObjId equals the
                            // referenced id. Only elements with children are considered.
                            foreach (XmlNode dNode in hierNodesShell) // look for a match
                            {
                                if (dNode.HasChildNodes)
                                {
                                    foreach (XmlAttribute attr in dNode.Attributes)
                                    {
                                        if (attr.Name == "ObjId")
                                        {
                                            uint hierID = Convert.ToUInt32(attr.Value.ToString());
                                            if (hierID == Convert.ToUInt32(propCSid.Value))
                                            {
                                                hierarchyId = factory.createCAEIdentity(HierarchyTag, HierarchyTag, hierID);
                                                break;
                                            }
                                        }
                                    }
                                }

                                // The first matching system is used, and after addCAE the search
                                // stops. If no system has the referenced id, addCAE is not called
                                // for that shell.
                                if (hierarchyId != null)
                                {
                                    hierarchyobj = ExtDB.getObject(hierarchyId);
                                    shell.addCAE(ref ExtDB, shellcae, ref hierarchyobj);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Imported shells are attached to a global coordinate system instead of one
                // referenced per shell.
                if (ExternalThicknessList.Count > 0)
                {
                    XmlNodeList geomNodes = _CaeRepDoc.GetElementsByTagName(StrGeometryAttributes);

                    foreach (XmlNode gnode in geomNodes)
                    {
                        foreach (XmlAttribute atrb in gnode.Attributes)
                        {
                            if (atrb.Name == "ObjId")
                            {
                                uint id = Convert.ToUInt32(atrb.Value.ToString());

                            }
                        }
                    }


                    // The coordinate system elements are fetched once and reused for every
                    // imported shell.
                    XmlNodeList hierNodes = _CaeRepDoc.GetElementsByTagName(HierarchyTag);

                    foreach (ShellThickness extt in ExternalThicknessList)  //For all shell thickness structures
                    {
                        uint hid = extt.ShellThicknessDA_id();
                        ICAEIdentity thicknessId = factory.createCAEIdentity(shellExternalThickness, shellExternalThickness, hid);
                        ICAEExternalThicknessRep extcae = (ICAEExternalThicknessRep)ExtDB.getObject(thicknessId);

                        ICAEObject thicknesscae = ExtDB.getObject(thicknessId);

                        ICAEIdentity hierarchyId = null;
                        ICAEObject hierarchyObject = null;

                        // The system with an IsGlobal child of exactly "true" is chosen. Only the
                        // inner loops are broken, so when several systems are global, the last one
                        // in document order is used.
                        foreach (XmlNode dNode in hierNodes)
                        {
                            if (dNode.HasChildNodes)
                            {
                                foreach (XmlNode cNode in dNode.ChildNodes)
                                {
                                    if ("IsGlobal" == cNode.Name)
                                    {
                                        if ("true" == cNode.FirstChild.Value.ToString())
                                        {
                                            foreach (XmlAttribute attr in dNode.Attributes)
                                            {
                                                if (attr.Name == "ObjId")
                                                {
                                                    uint hierID = Convert.ToUInt32(attr.Value.ToString());
                                                    hierarchyId = factory.createCAEIdentity(HierarchyTag, HierarchyTag, hierID);
                                                    break;
                                                }
                                            }
                                            // This break leaves only the loop over the current
                                            // system's children. The outer loop continues with the
                                            // next system.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The object is fetched with the identity found above, and it is passed by
                        // reference to addCAEForExternalData together with the thickness object.
                        hierarchyObject = ExtDB.getObject(hierarchyId);

                        extt.addCAEForExternalData(ref ExtDB, thicknesscae, ref hierarchyObject);
                        // Imported shells are added after the regular ones, so they appear last in
                        // getShellThickness.
                        ShellThicknessList.Add(extt);
                    }
                }
            }



            /// Now parse the Sections

            string BodyT = "BodyAttributes";
            // Phase three maps bodies to beam sections. Each BodyAttributes element that has both
            // a BeamCrossSectionId and a ProtoReferenceId above 0 contributes one entry.
            string SectionT = "BeamCrossSectionId";
            string BAProtoReferenceId = "ProtoReferenceId";

            // All BodyAttributes elements in the document are scanned, whatever their parent
            // element is.
            XmlNodeList geomIndex = _CaeRepDoc.GetElementsByTagName(BodyT);

            foreach (XmlNode gnode in geomIndex)
            {
                if (gnode.HasChildNodes)
                {
                    string tmpSec = "";
                    uint tmpBodyId = 0;

                    foreach (XmlNode cnode in gnode.ChildNodes)
                    {
                        // When a child appears more than once, the last one wins. The section id
                        // is kept as text because it is later used as an ObjId string.
                        if (cnode.Name == SectionT)
                        {
                            tmpSec = cnode.FirstChild.Value.ToString();
                        }
                    }

                    foreach (XmlNode cnode in gnode.ChildNodes)
                    {
                        if (cnode.Name == BAProtoReferenceId)
                        {
                            tmpBodyId = Convert.ToUInt32(cnode.FirstChild.Value.ToString());
                        }
                    }

                    // Bodies without a section id, or with body id 0, are left out, so
                    // getSectiondata returns null for them.
                    if ((tmpSec != "") && (tmpBodyId > 0))
                    {
                        // SortedList.Add throws on a repeated key, so each body id may carry a
                        // section only once.
                        _SectionToBody.Add(tmpBodyId, tmpSec);
                    }
                }
            }



            // The section element for each body is found by its ObjId. Section kinds are then
            // tried in a fixed order: rectangle, quadrilateral, circular solid, tube, channel, Z,
            // T, I, L, hat, hollow rectangle and arbitrary. The first kind present decides, and
            // the rest are not tried.
            if (_SectionToBody.Count > 0)
            {
                _SectionToBodyStruct = new SortedList<uint, SectionDataStructure>();

                // SortedList keeps the keys ascending, so the bodies are processed in increasing
                // id order.
                for (int i = 0; i < _SectionToBody.Count; i++)
                {
                    uint id = _SectionToBody.Keys[i];
                    string path = _SectionToBody.Values[i];

                    SectionDataStructure tmpStruct = new SectionDataStructure();

                    XmlNode tmpnode = null;
                    // Each attempt rescans the document through findNodeByObjID, so a body whose
                    // section is an arbitrary one pays for up to twelve full searches.
                    tmpnode = findChildNodelByID(path, "RectangleBeamSection");
                    if (tmpnode != null)
                    {
                        string StrWidth = findChildValfromNode(tmpnode, "Width");
                        string StrHeight = findChildValfromNode(tmpnode, "Height");
                        double width = Convert.ToDouble(StrWidth);
                        double height = Convert.ToDouble(StrHeight);

                        // A rectangle fills only the last two Init arguments, height and width.
                        // For example, Width "0.1" and Height "0.2" give Init(RECT, 0,0,0,0,0,
                        // 0.2, 0.1).
                        tmpStruct.Init(BeamTypes.BeamTypeRECT, 0, 0, 0, 0, 0, height, width);  // Base size...

                        _SectionToBodyStruct.Add(id, tmpStruct);
                    }
                    else
                    {
                        tmpnode = findChildNodelByID(path, "QuadrilateralBeamSection");
                        if (tmpnode != null)
                        {
                            string[] CoordI = findChildVecfromNode(tmpnode, "CoordinateI");
                            string[] CoordJ = findChildVecfromNode(tmpnode, "CoordinateJ");
                            string[] CoordK = findChildVecfromNode(tmpnode, "CoordinateK");
                            string[] CoordL = findChildVecfromNode(tmpnode, "CoordinateL");

                            double ICo1 = Convert.ToDouble(CoordI[0]);
                            double ICo2 = Convert.ToDouble(CoordI[1]);
                            double JCo1 = Convert.ToDouble(CoordJ[0]);
                            double JCo2 = Convert.ToDouble(CoordJ[1]);
                            double KCo1 = Convert.ToDouble(CoordK[0]);
                            double KCo2 = Convert.ToDouble(CoordK[1]);
                            double LCo1 = Convert.ToDouble(CoordL[0]);
                            double LCo2 = Convert.ToDouble(CoordL[1]);

                            // Only the beam type is stored for this section. All size arguments
                            // are zero.
                            tmpStruct.Init(BeamTypes.BeamTypeQUAD, 0, 0, 0, 0, 0, 0, 0);  // not supported

                            _SectionToBodyStruct.Add(id, tmpStruct);

                        }
                        else
                        {
                            tmpnode = findChildNodelByID(path, "CircularSolidBeamSection");
                            if (tmpnode != null)
                            {
                                string StrRadius = findChildValfromNode(tmpnode, "Radius");
                                double radius = Convert.ToDouble(StrRadius);

                                // The diameter and the radius fill the second and third arguments.
                                // For example, Radius 0.05 gives 0.1 and 0.05.
                                tmpStruct.Init(BeamTypes.BeamTypeCSOL, radius * 2, radius, 0, 0, 0, 0, 0);  // Base size...

                                _SectionToBodyStruct.Add(id, tmpStruct);
                            }
                            else
                            {
                                tmpnode = findChildNodelByID(path, "TubeBeamSection");
                                if (tmpnode != null)
                                {
                                    string StrInner = findChildValfromNode(tmpnode, "InnerRadius");
                                    string strOuter = findChildValfromNode(tmpnode, "OuterRadius");
                                    double outer = Convert.ToDouble(strOuter);
                                    double inner = Convert.ToDouble(StrInner);

                                    // The second and third arguments are the outer diameter and
                                    // the wall thickness. For example, outer 0.05 and inner 0.04
                                    // give 0.1 and 0.01.
                                    tmpStruct.Init(BeamTypes.BeamTypeCTUB, outer * 2, outer - inner, 0, 0, 0, 0, 0);  // Base size...

                                    _SectionToBodyStruct.Add(id, tmpStruct);
                                }
                                else
                                {
                                    tmpnode = findChildNodelByID(path, "ChannelBeamSection");
                                    if (tmpnode != null)
                                    {
                                        string[] StrWidth = findChildVecfromNode(tmpnode, "Width");
                                        string StrHeight = findChildValfromNode(tmpnode, "Height");
                                        string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                        double width1 = Convert.ToDouble(StrWidth[0]);
                                        double width2 = Convert.ToDouble(StrWidth[1]);
                                        double height = Convert.ToDouble(StrHeight);
                                        double thickness1 = Convert.ToDouble(StrThickness[0]);
                                        double thickness2 = Convert.ToDouble(StrThickness[1]);
                                        double thickness3 = Convert.ToDouble(StrThickness[2]);

                                        // The smaller of the two widths and the smaller of the
                                        // first two thicknesses are kept. For example, widths 0.1
                                        // and 0.08 give 0.08. The third thickness goes to the
                                        // fourth argument, and the smaller thickness to the fifth.
                                        double width = width1; if (width2 < width1) width = width2;
                                        double thickness = thickness1; if (thickness2 < thickness1) thickness = thickness2;
                                        double thickness4 = thickness3;

                                        // The Width and Thickness vectors need at least two and
                                        // three entries, otherwise indexing past the end throws.
                                        tmpStruct.Init(BeamTypes.BeamTypeCHAN, 0, 0, thickness4, thickness, 0, height, width);  // Base size...

                                        _SectionToBodyStruct.Add(id, tmpStruct);

                                    }
                                    else
                                    {
                                        tmpnode = findChildNodelByID(path, "ZBeamSection");
                                        if (tmpnode != null)
                                        {
                                            string[] StrWidth = findChildVecfromNode(tmpnode, "Width");
                                            string StrHeight = findChildValfromNode(tmpnode, "Height");
                                            string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                            double width1 = Convert.ToDouble(StrWidth[0]);
                                            double width2 = Convert.ToDouble(StrWidth[1]);
                                            double height = Convert.ToDouble(StrHeight);
                                            double thickness1 = Convert.ToDouble(StrThickness[0]);
                                            double thickness2 = Convert.ToDouble(StrThickness[1]);
                                            double thickness3 = Convert.ToDouble(StrThickness[2]);

                                            double width = width1; if (width2 < width1) width = width2;
                                            double thickness = thickness1; if (thickness2 < thickness1) thickness = thickness2;
                                            double thickness4 = thickness3;

                                            // Same reduction as the channel: the smaller width,
                                            // the smaller of the first two thicknesses, and the
                                            // third thickness in the fourth argument.
                                            tmpStruct.Init(BeamTypes.BeamTypeZ, 0, 0, thickness4, thickness, 0, height, width);  // Base size...

                                            _SectionToBodyStruct.Add(id, tmpStruct);
                                        }
                                        else
                                        {
                                            tmpnode = findChildNodelByID(path, "TBeamSection");
                                            if (tmpnode != null)
                                            {
                                                string StrWidth = findChildValfromNode(tmpnode, "Width");
                                                string StrHeight = findChildValfromNode(tmpnode, "Height");
                                                string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                                double width = Convert.ToDouble(StrWidth);
                                                double height = Convert.ToDouble(StrHeight);
                                                double thickness1 = Convert.ToDouble(StrThickness[0]);
                                                double thickness2 = Convert.ToDouble(StrThickness[1]);

                                                // The order is swapped. The second Thickness entry
                                                // goes to the fourth Init argument and the first
                                                // goes to the fifth. Width is a single value here,
                                                // not a vector.
                                                double thickness4 = thickness1;
                                                double thickness3 = thickness2;

                                                // For example, Thickness "0.01,0.02" gives Init(T,
                                                // 0,0, 0.02, 0.01, 0, height, width).
                                                tmpStruct.Init(BeamTypes.BeamTypeT, 0, 0, thickness3, thickness4, 0, height, width);  // Base size...

                                                _SectionToBodyStruct.Add(id, tmpStruct);
                                            }
                                            else
                                            {
                                                tmpnode = findChildNodelByID(path, "IBeamSection");
                                                if (tmpnode != null)
                                                {
                                                    string StrHeight = findChildValfromNode(tmpnode, "Height");
                                                    string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");
                                                    string[] StrWidth = findChildVecfromNode(tmpnode, "Width");

                                                    double width1 = Convert.ToDouble(StrWidth[0]);
                                                    double width2 = Convert.ToDouble(StrWidth[1]);

                                                    double twidth = width1;
                                                    double bwidth = width2;

                                                    double width = twidth;
                                                    double width2t = bwidth;

                                                    // The narrower flange width goes to Init, and the
                                                    // wider one is stored separately in Width2 below.
                                                    // For example, widths 0.1 and 0.12 give 0.1 to Init
                                                    // and 0.12 to Width2.
                                                    if (bwidth < twidth)
                                                    {
                                                        width = bwidth;
                                                        width2t = twidth;
                                                    }

                                                    double thickness1 = Convert.ToDouble(StrThickness[0]);
                                                    double thickness2 = Convert.ToDouble(StrThickness[1]);

                                                    double tthickness = thickness1;
                                                    double bthickness = thickness2;

                                                    double thickness2f = bthickness;
                                                    double thickness = tthickness;

                                                    // Thicknesses are split the same way. The thinner of
                                                    // the first two entries goes to Init and the thicker
                                                    // goes to FlangeThickness2.
                                                    if (bthickness < tthickness)
                                                    {
                                                        thickness2f = tthickness;
                                                        thickness = bthickness;
                                                    }

                                                    double thickness3 = Convert.ToDouble(StrThickness[2]);
                                                    double height = Convert.ToDouble(StrHeight);

                                                    // The third Thickness entry fills the fourth Init
                                                    // argument, as for the channel and Z sections.
                                                    tmpStruct.Init(BeamTypes.BeamTypeI, 0, 0, thickness3, thickness, 0, height, width);

                                                    // These two fields are assigned after Init, so they
                                                    // are not reset by it.
                                                    tmpStruct.Width2 = width2t;
                                                    tmpStruct.FlangeThickness2 = thickness2f;
                                                    _SectionToBodyStruct.Add(id, tmpStruct);

                                                }
                                                else
                                                {
                                                    tmpnode = findChildNodelByID(path, "LBeamSection");
                                                    if (tmpnode != null)
                                                    {
                                                        string StrWidth = findChildValfromNode(tmpnode, "Width");
                                                        string StrHeight = findChildValfromNode(tmpnode, "Height");
                                                        string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                                        double width = Convert.ToDouble(StrWidth);
                                                        double height = Convert.ToDouble(StrHeight);

                                                        double thickness1 = Convert.ToDouble(StrThickness[0]);
                                                        double thickness2 = Convert.ToDouble(StrThickness[1]);
                                                        // Only the smaller of the two thicknesses is kept.
                                                        // For example, 0.01 and 0.015 give 0.01.
                                                        double thickness = thickness1;
                                                        if (thickness2 < thickness1)
                                                        {
                                                            thickness = thickness2;
                                                        }

                                                        tmpStruct.Init(BeamTypes.BeamTypeL, 0, 0, 0, thickness, 0, height, width);

                                                        _SectionToBodyStruct.Add(id, tmpStruct);

                                                    }
                                                    else
                                                    {
                                                        tmpnode = findChildNodelByID(path, "HatsBeamSection");
                                                        if (tmpnode != null)
                                                        {
                                                            string[] StrWidth = findChildVecfromNode(tmpnode, "Width");
                                                            string StrHeight = findChildValfromNode(tmpnode, "Height");
                                                            string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                                            double width1 = Convert.ToDouble(StrWidth[0]);
                                                            double width2 = Convert.ToDouble(StrWidth[1]);
                                                            double width3 = Convert.ToDouble(StrWidth[2]);
                                                            double height = Convert.ToDouble(StrHeight);
                                                            double thickness1 = Convert.ToDouble(StrThickness[0]);
                                                            double thickness2 = Convert.ToDouble(StrThickness[1]);
                                                            double thickness3 = Convert.ToDouble(StrThickness[2]);
                                                            double thickness4 = Convert.ToDouble(StrThickness[3]);
                                                            double thickness5 = Convert.ToDouble(StrThickness[4]);

                                                            tmpStruct.Init(BeamTypes.BeamTypeHATS, 0, 0, 0, 0, 0, 0, 0);

                                                            _SectionToBodyStruct.Add(id, tmpStruct);

                                                        }
                                                        else
                                                        {
                                                            tmpnode = findChildNodelByID(path, "HollowRectangleBeamSection");
                                                            if (tmpnode != null)
                                                            {
                                                                string StrWidth = findChildValfromNode(tmpnode, "Width");
                                                                string StrHeight = findChildValfromNode(tmpnode, "Height");
                                                                string[] StrThickness = findChildVecfromNode(tmpnode, "Thickness");

                                                                double width = Convert.ToDouble(StrWidth);
                                                                double height = Convert.ToDouble(StrHeight);
                                                                double thickness1 = Convert.ToDouble(StrThickness[0]);
                                                                double thickness2 = Convert.ToDouble(StrThickness[1]);
                                                                double thickness3 = Convert.ToDouble(StrThickness[2]);
                                                                double thickness4 = Convert.ToDouble(StrThickness[3]);

                                                                // The smaller of the first pair and the smaller of
                                                                // the second pair are kept. For example, Thickness
                                                                // "0.01,0.02,0.03,0.025" gives 0.01 and 0.025.
                                                                double thicknessleft = thickness1;
                                                                if (thickness2 < thickness1)
                                                                {
                                                                    thicknessleft = thickness2;
                                                                }
                                                                double thicknesstop = thickness3;
                                                                if (thickness4 < thickness3)
                                                                {
                                                                    thicknesstop = thickness4;
                                                                }

                                                                tmpStruct.Init(BeamTypes.BeamTypeHREC, 0, 0, thicknessleft, thicknesstop, 0, height, width);

                                                                _SectionToBodyStruct.Add(id, tmpStruct);
                                                            }
                                                            else
                                                            {
                                                                tmpnode = findChildNodelByID(path, "ArbitraryBeamSection");
                                                                if (tmpnode != null)
                                                                {
                                                                    string StrArea = findChildValfromNode(tmpnode, "Area");
                                                                    string StrIyy = findChildValfromNode(tmpnode, "Iyy");
                                                                    string StrIyz = findChildValfromNode(tmpnode, "Iyz");
                                                                    string StrIzz = findChildValfromNode(tmpnode, "Izz");
                                                                    string StrWarping = findChildValfromNode(tmpnode, "Warping");
                                                                    string StrTorsion = findChildValfromNode(tmpnode, "Torsion");
                                                                    string[] StrCentroid = findChildVecfromNode(tmpnode, "Centroid");
                                                                    string[] StrShearCenter = findChildVecfromNode(tmpnode, "ShearCenter");

                                                                    double Area = Convert.ToDouble(StrArea);
                                                                    double Iyy = Convert.ToDouble(StrIyy);
                                                                    double Iyz = Convert.ToDouble(StrIyz);
                                                                    double Izz = Convert.ToDouble(StrIzz);
                                                                    double Warping = Convert.ToDouble(StrWarping);
                                                                    double Torsion = Convert.ToDouble(StrTorsion);
                                                                    double Centroid1 = Convert.ToDouble(StrCentroid[0]);
                                                                    double Centroid2 = Convert.ToDouble(StrCentroid[1]);
                                                                    double ShearCenter1 = Convert.ToDouble(StrShearCenter[0]);
                                                                    double ShearCenter2 = Convert.ToDouble(StrShearCenter[1]);

                                                                    tmpStruct.Init(BeamTypes.BeamTypeASEC, 0, 0, 0, 0, 0, 0, 0);

                                                                    _SectionToBodyStruct.Add(id, tmpStruct);


                                                                }
                                                                else
                                                                {
                                                                    // A section id that matches none of the kinds still
                                                                    // gets an entry with the default-constructed
                                                                    // structure, so getSectiondata returns an object for
                                                                    // that body.
                                                                    _SectionToBodyStruct.Add(id, tmpStruct);
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no sections have been built, or when the body id has no entry.
        /// Otherwise it returns the stored structure itself, not a copy.
        /// </summary>
        internal SectionDataStructure getSectiondata(uint id)
        {
            // The table stays null until ResolveBodyToSections finds at least one body with a
            // section.
            if (_SectionToBodyStruct != null)
            {
                if (_SectionToBodyStruct.ContainsKey(id))
                {
                    int idx = _SectionToBodyStruct.IndexOfKey(id);
                    return (_SectionToBodyStruct.Values[idx]);
                }
            }
            return null;
        }

        /// <summary>
        /// Both host fields are set to null by the constructor and are not written again in this
        /// class.
        /// </summary>
        protected IWB _WBHost;
        protected object _WBHostObject;

        protected string _CaeRepPath;
        protected string _GeomPath;
        protected string _SolverOut;
        protected string _ScriptOut;
        protected string _ResultPath;
        protected string _FinalResultPath;

        /// <summary>
        /// The parsed CaeRep that every lookup reads. A lookup made while this is null throws.
        /// </summary>
        protected XmlDocument _CaeRepDoc;

        /// <summary>
        /// Opened by the constructor and closed by UnInit. It is internal so that other classes in
        /// the assembly can reach the writer.
        /// </summary>
        internal StreamWriter _fStream;

        protected string _lastError;
        /// <summary>
        /// Maps body id to the section element's ObjId text, as read from BeamCrossSectionId.
        /// </summary>
        private SortedList<uint, string> _SectionToBody;
        /// <summary>
        /// Maps body id to the section dimensions derived in ResolveBodyToSections.
        /// </summary>
        private SortedList<uint, SectionDataStructure> _SectionToBodyStruct;
        protected ResultsHelper _ResultsHelper;
        private GeometryMeshDataClass _GeometryMeshData;
        private DesignAssessment _DesignAssessment;

        /// <summary>
        /// Holds the first entry of the DASolutionCombination Units vector. It stays 0 when no
        /// document was loaded.
        /// </summary>
        protected int _Units;


        /// <summary>
        /// Write string output to ScritpOut for debugging.
        /// </summary>
        /// <param name="str">The string to write.</param> 
        internal void WriteToLogInternal(string str)
        {
            // Flushing after every line makes each message reach the file at once. The writer must
            // still be open, so this must not be called after UnInit.
            _fStream.WriteLine(str);
            _fStream.Flush();
        }

        /// <summary>
        /// Access Last Reported Error.
        /// </summary>
        public string getLastError()
        {
            // Returns the empty string set by the constructor unless a derived type has assigned
            // _lastError.
            return (_lastError);
        }

    }
};
