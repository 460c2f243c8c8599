using System;
using System.Linq;
using Ansys.Common.Interop.WBPostMesh;
using Ansys.Common.Interop.DSObjectTypes;
using System.Runtime.InteropServices;
using Ans.Simulation.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Derives from MarshalByRefObject so callers in another application domain get a proxy rather
    /// than a copy.
    /// </summary>
    public class ResultsHelper : System.MarshalByRefObject
    {
        /// <summary>
        /// /* For Future */
        /// </summary>
        WBResultRepository Repository;

        /// <summary>
        /// Supplies the geometry and mesh data that list the bodies whose results are read.
        /// </summary>
        Helper _ParentHelper;

        /// <summary>
        /// /* For Future */
        /// </summary>
        public ResultsHelper(Helper _Parent)
        {
            _ParentHelper = _Parent;

            Repository = new WBResultRepository();
        }
        /// <summary>
        /// For Future Development: TryFindResultDataByElement
        /// </summary>
        public unsafe void TryFindResultDataByElement(String nameToFind, int inElementID)
        {
            // Get the Number of Results (will be 1 per)
            int numResults = ((_WBResultRepositoryClass)Repository).NumberOfResults;

            int elementResultArraySize = 0;
            int elementResultDataArraySize = 0;
            int numDataValues = 0;

            // Repository result indices are 1-based, running from 1 to NumberOfResults inclusive.
            for (int i = 1; i <= numResults; i++)
            {
                // Get the result name
                string resultFullName = ((_WBResultRepositoryClass)Repository).get_ResultByIndex(i);

                // Confirm the type of Result we are dealing with is a DOUBLE ARRAY
                if (((_WBResultRepositoryClass)Repository).get_ResultInfo(resultFullName).m_resType == DSCoreResultType.DSCoreResultTypeDoubleArray)
                {
                    // Get all the Bodies from the Geometry - need this to extract results by Body
                    DABodyClass[] BodyList = this._ParentHelper.getGeometryMeshData().GetBodies();

                    // Allocate a pointer slot - getResultIDs writes the address of the ID array into this
                    System.IntPtr p_elementResultArraySize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    // The native call writes an array address into this slot, and that address is
                    // read back with ReadIntPtr.
                    IntPtr ptr_elementResultArraySize = (IntPtr)p_elementResultArraySize.ToPointer();

                    // Allocate a pointer slot - getResultData writes the address of the data array into this
                    System.IntPtr p_elementResultDataSize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    IntPtr ptr_elementResultDataSize = (IntPtr)p_elementResultDataSize.ToPointer();

                    // Iterate Through Bodies collecting relavent results
                    foreach (DABodyClass tempBody in BodyList)
                    {
                        ((_WBResultRepositoryClass)Repository).getResultIDs(resultFullName, (int)tempBody.getID(), ref elementResultArraySize, ptr_elementResultArraySize);
                        // Read the result into an array of integers (as ID refers to these arrays)
                        int[] elementResultIds = new int[elementResultArraySize];
                        // The slot holds a pointer to the ID array, so it is dereferenced once
                        // before copying elementResultArraySize ints.
                        IntPtr IDptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_elementResultArraySize);
                        System.Runtime.InteropServices.Marshal.Copy(IDptr, elementResultIds, 0, elementResultArraySize);

                        ((_WBResultRepositoryClass)Repository).getResultData(resultFullName, (int)tempBody.getID(), ref elementResultDataArraySize, ref numDataValues, ptr_elementResultDataSize);
                        // Read the result into an array of doubles (as result is a double)
                        double[] elementResultsArray = new double[elementResultDataArraySize];
                        IntPtr Dataptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_elementResultDataSize);
                        System.Runtime.InteropServices.Marshal.Copy(Dataptr, elementResultsArray, 0, elementResultDataArraySize);

                        // Check that the number of result values matches the number of ID, failling this - array is invalid
                        // This is ugly but is safe - we expect the if to exit on iteration 1
                        if (elementResultDataArraySize != elementResultArraySize)
                        {
                            break;
                        }

                        for (int x = 0; x < elementResultDataArraySize; x++)
                        { }
                    }

                    // Free the Memory
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_elementResultArraySize);
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_elementResultDataSize);
                }
            }
        }

        /// <summary>
        /// For Future Development: TryFindResultDataByNode
        /// </summary>
        public unsafe void TryFindResultDataByNode(String nameToFind, int inNodeID)
        {
            // Get the Number of Results (will be 1 per)
            int numResults = ((_WBResultRepositoryClass)Repository).NumberOfResults;

            int NodeResultArraySize = 0;
            int NodeResultDataArraySize = 0;
            int numDataValues = 0;

            for (int i = 1; i <= numResults; i++)
            {
                // Get the result name
                string resultFullName = ((_WBResultRepositoryClass)Repository).get_ResultByIndex(i);

                // Confirm the type of Result we are dealing with is a DOUBLE ARRAY
                if (((_WBResultRepositoryClass)Repository).get_ResultInfo(resultFullName).m_resType == DSCoreResultType.DSCoreResultTypeDoubleArray)
                {
                    // Get all the Bodies from the Geometry - need this to extract results by Body
                    DABodyClass[] BodyList = this._ParentHelper.getGeometryMeshData().GetBodies();

                    // Allocate a pointer slot - getResultIDs writes the address of the ID array into this
                    System.IntPtr p_NodeResultArraySize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    // Same pointer-slot pattern as the by-element search: the native call fills
                    // the slot with an array address.
                    IntPtr ptr_NodeResultArraySize = (IntPtr)p_NodeResultArraySize.ToPointer();

                    // Allocate a pointer slot - getResultData writes the address of the data array into this
                    System.IntPtr p_NodeResultDataSize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    IntPtr ptr_NodeResultDataSize = (IntPtr)p_NodeResultDataSize.ToPointer();

                    // Iterate Through Bodies collecting relavent results
                    foreach (DABodyClass tempBody in BodyList)
                    {
                        ((_WBResultRepositoryClass)Repository).getResultIDs(resultFullName, (int)tempBody.getID(), ref NodeResultArraySize, ptr_NodeResultArraySize);
                        // Read the result into an array of integers (as ID refers to these arrays)
                        int[] NodeResultIds = new int[NodeResultArraySize];
                        // Dereferences the slot to reach the ID array before copying
                        // NodeResultArraySize ints.
                        IntPtr IDptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_NodeResultArraySize);
                        System.Runtime.InteropServices.Marshal.Copy(IDptr, NodeResultIds, 0, NodeResultArraySize);

                        ((_WBResultRepositoryClass)Repository).getResultData(resultFullName, (int)tempBody.getID(), ref NodeResultDataArraySize, ref numDataValues, ptr_NodeResultDataSize);
                        // Read the result into an array of doubles(as result is a double)
                        double[] NodeResultsArray = new double[NodeResultDataArraySize];
                        IntPtr Dataptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_NodeResultDataSize);
                        System.Runtime.InteropServices.Marshal.Copy(Dataptr, NodeResultsArray, 0, NodeResultDataArraySize);

                        // Check that the number of result values matches the number of ID, failling this - array is invalid
                        // This is ugly but is safe - we expect the if to exit on iteration 1
                        if (NodeResultDataArraySize != NodeResultArraySize)
                        {
                            break;
                        }

                        for (int x = 0; x < NodeResultDataArraySize; x++)
                        { }
                    }

                    // Free the Memory
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_NodeResultArraySize);
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_NodeResultDataSize);
                }
            }
        }

        /// <summary>
        /// For Future Development: TryFindResultDataByElementNode
        /// </summary>
        public unsafe void TryFindResultDataByElementNode(String nameToFind, int inElementID, int inNodeID)
        {
            // Get the Number of Results (will be 1 per)
            int numResults = ((_WBResultRepositoryClass)Repository).NumberOfResults;

            int elementNodeResultArraySize = 0;
            int elementNodeResultDataArraySize = 0;
            int numDataValues = 0;

            for (int i = 1; i <= numResults; i++)
            {
                // Get the result name
                string resultFullName = ((_WBResultRepositoryClass)Repository).get_ResultByIndex(i);

                // Confirm the type of Result we are dealing with is a DOUBLE ARRAY
                if (((_WBResultRepositoryClass)Repository).get_ResultInfo(resultFullName).m_resType == DSCoreResultType.DSCoreResultTypeDoubleArray)
                {
                    // Get all the Bodies from the Geometry - need this to extract results by Body
                    DABodyClass[] BodyList = this._ParentHelper.getGeometryMeshData().GetBodies();

                    // Allocate a pointer slot - getResultIDs writes the address of the ID array into this
                    System.IntPtr p_elementNodeResultArraySize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    // Same pointer-slot pattern as the other searches: the slot receives an array
                    // address.
                    IntPtr ptr_elementNodeResultArraySize = (IntPtr)p_elementNodeResultArraySize.ToPointer();

                    // Allocate a pointer slot - getResultData writes the address of the data array into this
                    System.IntPtr p_elementNodeResultDataSize = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(IntPtr.Size);
                    IntPtr ptr_elementNodeResultDataSize = (IntPtr)p_elementNodeResultDataSize.ToPointer();

                    // Iterate Through Bodies collecting relavent results
                    foreach (DABodyClass tempBody in BodyList)
                    {
                        ((_WBResultRepositoryClass)Repository).getResultIDs(resultFullName, (int)tempBody.getID(), ref elementNodeResultArraySize, ptr_elementNodeResultArraySize);
                        // Read the result into an array of integers(as ID refers to these arrays)
                        int[] elementNodeResultIds = new int[elementNodeResultArraySize];
                        // Dereferences the slot to reach the ID array before copying
                        // elementNodeResultArraySize ints.
                        IntPtr IDptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_elementNodeResultArraySize);
                        System.Runtime.InteropServices.Marshal.Copy(IDptr, elementNodeResultIds, 0, elementNodeResultArraySize);

                        ((_WBResultRepositoryClass)Repository).getResultData(resultFullName, (int)tempBody.getID(), ref elementNodeResultDataArraySize, ref numDataValues, ptr_elementNodeResultDataSize);
                        // Read the result into an array of doubles(as result is a double)
                        double[] elementNodeResultsArray = new double[elementNodeResultDataArraySize];
                        IntPtr Dataptr = System.Runtime.InteropServices.Marshal.ReadIntPtr(ptr_elementNodeResultDataSize);
                        System.Runtime.InteropServices.Marshal.Copy(Dataptr, elementNodeResultsArray, 0, elementNodeResultDataArraySize);

                        // Check that the number of result values matches the number of ID, failling this - array is invalid
                        // This is ugly but is safe - we expect the if to exit on iteration 1
                        if (elementNodeResultDataArraySize != elementNodeResultArraySize)
                        {
                            break;
                        }

                        for (int x = 0; x < elementNodeResultDataArraySize; x++)
                        { }
                    }

                    // Free the Memory
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_elementNodeResultArraySize);
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(p_elementNodeResultDataSize);
                }
            }
        }
    }
}
