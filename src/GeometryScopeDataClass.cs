/*
 * Opens a stored CAE representation and answers element and node id queries for named scopes. Each
 * query calls SetScope first, so repeated queries on one scope reuse the same scoping object.
 * After DestroyGeometryScopeDataClass the manager and scoping are null, so later queries fail.
 */
using System;
using Ansys.Common.Interop.CAERepObjects;

namespace Ans.Simulation.DesignAssessmentAssembly
{
  public class GeometryScopeDataClass
  {
    private ICAEDatabase _CAEDB;
    private ICAEReferenceManager _CAERefMgr;
    private ICAEObject _CAEObj;
    private ICAEScoping _CAEScope;

    private String _Scope;

    public GeometryScopeDataClass(string CAERepPath)
    {
      _CAEDB = new CAEDatabase();
      _CAERefMgr = new CAEReferenceManager();
      _CAEObj = null;
      _CAEScope = null;

      _Scope = "";

      _CAEDB.resume(CAERepPath);
      _CAEObj = _CAEDB.getCAERep();
      _CAERefMgr.Consume(_CAEObj);
    }

    public void DestroyGeometryScopeDataClass()
    {
      _Scope = "";
      _CAEScope = null;
      _CAEObj = null;
      _CAERefMgr.Clear();
      _CAERefMgr = null;
      _CAEDB = null;
    }

    /// <summary>
    /// Rebuilds the scoping only when the string differs from the last one, clearing and refilling
    /// the reference manager first.
    /// </summary>
    private void SetScope(string scope)
    {
      if (_Scope.Equals(scope))
        return;
      _CAERefMgr.Clear();
      _CAERefMgr.Consume(_CAEObj);
      _CAEScope = _CAERefMgr.Scope(scope);
      _Scope = scope;
    }

    /// <summary>
    /// Returns the current scope; the argument is not used.
    /// </summary>
    public string GetScope(string scope)
    {
      return _Scope;
    }

    public uint GetNoOfElementIDsForScope(string scope)
    {
      SetScope(scope);
      return _CAEScope.Elements.Count;
    }

    public uint GetNoOfNodeIDsForScope(string scope)
    {
      SetScope(scope);
      return _CAEScope.Nodes.Count;
    }

    /// <summary>
    /// Convert.ToUInt32 throws OverflowException for a negative id.
    /// </summary>
    public uint[] GetElementIDsForScope(string scope)
    {
      SetScope(scope);
      uint[] eIds = new uint[_CAEScope.Elements.Count];
      for (uint i = 0; i < _CAEScope.Elements.Count; i++)
      {
        eIds[i] = Convert.ToUInt32(_CAEScope.Elements[i].Id);
      }
      return eIds;
    }

    public uint[] GetNodeIDsForScope(string scope)
    {
      SetScope(scope);
      uint[] nIds = new uint[_CAEScope.Nodes.Count];
      for (uint i = 0; i < _CAEScope.Nodes.Count; i++)
      {
        nIds[i] = Convert.ToUInt32(_CAEScope.Nodes[i].Id);
      }
      return nIds;
    }
  }
}
