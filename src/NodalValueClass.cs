/*
 * Stores one ValueStructureClass per result component and exposes them by 1-based component
 * number, so component 1 is list index 0. Each accessor wraps its list access in try/catch and
 * passes the exception, the component number and the value to DAAssemblyException.GenerateError.
 * The ValueStructureClass overload of setValue replaces the stored structure, while the double and
 * int overloads update the structure already in that slot. The obsolete SetResult and GetResult
 * methods issue a deprecation warning on every call and then forward to setValue or getValue.
 */
using System;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Nodal value class - returns result for all components of the solution
    /// </summary>
    public class NodalValueClass : NodalValueClass_Base
    {

        /// <summary>
        /// Constructor 
        /// </summary>
        public NodalValueClass()
            : base()
        {
        }

        /// <summary>
        /// Creating the object with a count pre-fills that many empty value structures, so the
        /// double and int setValue overloads have a slot to write into; the parameterless
        /// constructor leaves the list empty for Resume to fill.
        /// </summary>
        public NodalValueClass( int NumberOfComponents )
            : base( NumberOfComponents )
        {
        }


        internal void setValue( int ComponentNumber, ValueStructureClass newValueStructure )
        {
            try
            {
                // The caller's structure is stored by reference, so later changes made through
                // either reference are seen by both. A ComponentNumber of 0 gives index -1, which
                // the List indexer rejects with an exception that the catch reports.
                _Value[ComponentNumber - 1] = newValueStructure;
            }
            catch ( Exception ex )
            {
                DAAssemblyException.GenerateError( ex, ComponentNumber.ToString(), newValueStructure.ToString() );
            }
        }

        public void setValue( int ComponentNumber, double Value )
        {
            try
            {

                // Calls setValue on the structure already at that index, so the slot must exist.
                // For example, after the parameterless constructor with no Resume, component 1
                // maps to index 0 of an empty list, and the exception is reported instead.
                _Value[ComponentNumber - 1].setValue( Value );
            }
            catch ( Exception ex )
            {
                DAAssemblyException.GenerateError( ex, ComponentNumber.ToString(), Value.ToString() );
            }
        }

        internal void setValue( int ComponentNumber, int Value )
        {
            try
            {

                // Same in-place update as the double overload, using the int setValue of
                // ValueStructureClass.
                _Value[ComponentNumber - 1].setValue( Value );
            }
            catch ( Exception ex )
            {
                DAAssemblyException.GenerateError( ex, ComponentNumber.ToString(), Value.ToString() );
            }
        }

        internal ValueStructureClass getValue( int ComponentNumber )
        {
            // vs starts as null, so if the index fails the error report shows "null" and the
            // method returns null.
            ValueStructureClass vs = null;
            try
            {
                vs = _Value[ComponentNumber - 1];
            }
            catch ( Exception ex )
            {
                DAAssemblyException.GenerateError( ex, ComponentNumber.ToString(), vs == null ? "null" : vs.ToString() );
            }
            return vs;
        }

        /// <summary>
        /// Sets the value of the respective Component to the NodalValueClass
        /// </summary>
        /// <param name="ComponentNumber"></param>
        /// <param name="newValueStructure"></param>
        [Obsolete( "The SetResult method is deprecated, please use the setValue method instead." )]
        public void SetResult( int ComponentNumber, ValueStructureClass newValueStructure )
        {
            String depmsg = "To set the value of a NodalValueClass component, use NodalValueClass.setValue( int ComponentNumber, ValueStructureClass newValueStructure )";
            // The warning is raised before the value is stored, once per call.
            DAAssemblyException.GenerateDeprecateWarning( depmsg );
            setValue( ComponentNumber, newValueStructure );
        }

        /// <summary>
        /// Sets the Double Value of the respective Component to the NodalValueClass
        /// </summary>
        /// <param name="ComponentNumber"></param>
        /// <param name="Value"></param>
        [Obsolete( "The SetResult method is deprecated, please use the setValue method instead." )]
        public void SetResult( int ComponentNumber, double Value )
        {
            String depmsg = "To set the value of a NodalValueClass component, use NodalValueClass.setValue( int ComponentNumber, double Value )";
            DAAssemblyException.GenerateDeprecateWarning( depmsg );
            setValue( ComponentNumber, Value );
        }

        /// <summary>
        /// Sets the int Value of the respective Component to the NodalValueClass
        /// </summary>
        /// <param name="ComponentNumber"></param>
        /// <param name="Value"></param>
        [Obsolete( "The SetResult method is deprecated, please use the setValue method instead." )]
        public void SetResult( int ComponentNumber, int Value )
        {
            String depmsg = "To set the value of a NodalValueClass component, use NodalValueClass.setValue( int ComponentNumber, in Value )";
            DAAssemblyException.GenerateDeprecateWarning( depmsg );
            setValue( ComponentNumber, Value );
        }

        /// <summary>
        /// Access the specified component's value structure
        /// </summary>
        /// <param name="ComponentNumber"></param>
        /// <returns>ValueStructureClass value of the component</returns>
        [Obsolete( "The GetResult method is deprecated, please use the getValue method instead." )]
        public ValueStructureClass GetResult( int ComponentNumber )
        {
            String depmsg = "To get the value of a NodalValueClass component, use NodalValueClass.getValue( int ComponentNumber )";
            DAAssemblyException.GenerateDeprecateWarning( depmsg );
            // Returns whatever getValue returns, including null when the component number is out
            // of range.
            return getValue( ComponentNumber );
        }

    }
}
