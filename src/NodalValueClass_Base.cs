/*
 * Holds the per-component value structures of one node or element node, in component order, and
 * supports clearing, positional equality and binary persistence. Save writes the node ID followed
 * by each component's double. Resume reads only the doubles, so the caller reads the ID first and
 * must pass the same component count that Save wrote.
 */
using System;
using System.Linq;
using System.IO;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Nodal value class - returns result for all components of the solution
    /// </summary>
    public class NodalValueClass_Base
    {
        /// <summary>
        /// gathered value structures. 
        /// </summary>
        protected System.Collections.Generic.List<ValueStructureClass> _Value = new System.Collections.Generic.List<ValueStructureClass>();

        /// <summary>
        /// Constructor 
        /// </summary>
        public NodalValueClass_Base() { }

        public NodalValueClass_Base(int NumberOfComponents)
        {
            for (int i = 0; i != NumberOfComponents; ++i)
            {
                // A count of 3, for example, yields three empty structures at indices 0, 1 and 2.
                _Value.Add(new ValueStructureClass());
            }
        }

        internal void ClearResults()
        {
            if (_Value != null && _Value.Count > 0)
            {
                foreach (ValueStructureClass vStruct in _Value)
                { vStruct.ClearValues(); }
                // After clearing, the list is empty, so setting a component by number fails until
                // Resume refills it.
                _Value.Clear();
            }
        }

        public bool Equals(NodalValueClass obj)
        {
            if (this == null || obj == null)
            {
                return false;
            }
            if (_Value != null && obj._Value != null)
            {
                // Lists match only when their lengths agree and each pair matches position by
                // position, so order matters.
                if (_Value.Count == obj._Value.Count)
                {
                    for (int i = 0; i < _Value.Count; i++)
                    {
                        if (!_Value[i].Equals(obj._Value[i]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public int Save(System.IO.BinaryWriter Writer, int NodeID)
        {
            // write out the node ID
            Writer.Write(NodeID);
            // write out all values
            for (int i = 0; i != _Value.Count; ++i)
            {
                // Only ValueDouble is written, so any string content of a component is not stored.
                Writer.Write(_Value[i].ValueDouble);
            }
            return 1;
        }

        public int Resume(System.IO.BinaryReader Reader, int NumberOfComponents)
        {
            // read all values
            double tempdouble = 0;
            for (int i = 0; i < NumberOfComponents; i++)
            {
                // read value
                tempdouble = Reader.ReadDouble();
                ValueStructureClass tempVariant = new ValueStructureClass();
                tempVariant.setValue(tempdouble);
                // Values are appended, so this is meant for an instance that starts empty, such as
                // one built with the parameterless constructor.
                _Value.Add(tempVariant);
            }


            // Always returns 1, the status that lets the caller's loop continue.
            return 1;
        }


    }
}
