using System;
using System.Collections.Generic;
using Ansys.Common.Interop.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly 
{
   /// <summary>
   /// Holds an ordered list of attributes under one group name, type and subtype; lookups warn and
   /// return null instead of throwing.
   /// </summary>
   public class AttributeGroupClass_Base
	{
		#region Constants
		protected List<AttributeClass> _Attributes;
		protected DesignAssessment _Parent;
		#endregion Constants

		protected string _Name;
		protected string _Type;
		protected string _SubType;

		#region Constructors
		/// <summary>
		/// Default Constructor for the class
		/// </summary>
		public AttributeGroupClass_Base() // safety ctor
		{
			// The list is created here but the parent stays null, so attributes made by
			// AddAttribute() on this instance get a null parent until setParent is called.
			this._Attributes = new List<AttributeClass>();
		}
		public AttributeGroupClass_Base(DesignAssessment Parent) // recommended ctor
		{
			this._Parent = Parent;
			this._Attributes = new List<AttributeClass>();
		}
		#endregion Constructors

		#region Functions
		// ##### Miscellaneous #####
		internal void setParent(DesignAssessment Parent)
		{
			// Only the group's own parent changes; attributes already in the list keep the parent
			// they were built with.
			this._Parent = Parent;
		}
		/// <summary>
		/// Initialize the class
		/// </summary>
		/// <param name="Name">
		/// Name of the AttributeGroup
		/// </param>
		/// <param name="Type">
		/// Type of the AttributeGroup
		/// </param>
		/// <param name="SubType">
		/// SubType of the AttributeGroup
		/// </param>
		public void Init(string Name, string Type, string SubType)
		{
			this._Name = Name;
			this._Type = Type;
			this._SubType = SubType;
		}


		// ##### Add Methods #####
		/// <summary>
		/// Add existing attribute to a given attributeGroup
		/// </summary>
		/// <param name="newAttribute">
		/// Name of the attribute that is to be added to the AttributeGroup
		/// </param>
		public void AddAttribute(AttributeClass newAttribute)
		{
			// Duplicates and null are not rejected, so the same attribute can appear twice and be
			// counted twice.
			this._Attributes.Add(newAttribute);
		}
		/// <summary>
		/// Add a new attribute to a given attributeGroup
		/// </summary>
		public AttributeClass AddAttribute()
		{
			// Create new Attribute 
			AttributeClass tempAttr = new AttributeClass(this._Parent);
			// Add the new attribute to the attributegroup list
			this._Attributes.Add(tempAttr);
			// Return the newly created Attribute
			return tempAttr;
		}
		#endregion Functions
	}
	/// <summary>
	/// Read-only view of the group; Init sets the name, type and subtype before these properties
	/// return anything but null.
	/// </summary>
	public class AttributeGroupClass: AttributeGroupClass_Base
	{
		#region Constructors
		public AttributeGroupClass(DesignAssessment Parent): base(Parent)
		{
		}
		#endregion Constructors

		#region Functions
		// ####### Public Methods #######
		#region Attributes
		/// <summary>
		/// Obtain the Number of Attributes from the AttributeGroup class
		/// </summary>
		/// <returns>
		/// Number of Attributes in the AttributeGroup
		/// </returns>
		public int AttributeCount 
		{
			get
			{
				return this._Attributes.Count;
			} 
		}

		/// <summary>
		/// Obtain the Name of the AttributeGroup class
		/// </summary>
		/// <returns>
		/// String of the Name of the AttributeGroup
		/// </returns>
		public string TreeName
		{
			get
			{
				return this._Name;
			}
		}

		/// <summary>
		/// Obtain the Type of the AttributeGroup class
		/// </summary>
		/// <returns>
		/// String of the Type of the AttributeGroup
		/// </returns>
		public string XmlType
		{
			get
			{
				return this._Type;
			}
		}

		/// <summary>
		/// Obtain the SubType of the AttributeGroup class
		/// </summary>
		/// <returns>
		/// String of the SubType of the AttributeGroup
		/// </returns>
		public string XmlSubType
		{
			get
			{
				return this._SubType;
			}
		}


		/// <summary>
		/// Obtain the Attributes from the AttributeGroup class
		/// </summary>
		/// <returns>
		/// Array of Attributes in the AttributeGroup
		/// Null if there are no Attributes in the AttributeGroup
		/// </returns>
		public AttributeClass[] Attributes()
		{
			// An empty group returns null rather than an empty array, so callers have to check for
			// null before iterating.
			if( this._Attributes != null && this._Attributes.Count > 0 )
			{
				return this._Attributes.ToArray();
			}
			else
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"No Attributes were found in this AttributeGroup." );
				
				return null;
			}
		}

		/// <summary>
		/// Obtain an Attribute on its location in the Attribute list
		/// </summary>
		/// <param name="index">
		/// Zero based index 
		/// </param>
		/// <returns>
		/// Attribute at the given index in the Attributes list of AttributeGroups,
		/// Null if the Attributegroup is empty or the index was out of bounds
		/// </returns>
		public AttributeClass Attribute( int index )
		{
			// An out-of-range index throws inside the try and ends in the catch, which warns and
			// falls through to the final null.
			try
			{
				if( this._Attributes != null && this._Attributes.Count > 0 )
				{
					return this._Attributes[ index ];
				}
				else
				{
					DAAssemblyException.GenerateWarning( 0x02, 
						"No Attributes were found in this AttributeGroup." );
					
					return null;
				}
			}
			catch
			{
				DAAssemblyException.GenerateWarning( 0x01, 
					"The index specified references outside of the Attributes array.",
					index.ToString() );
			}
			return null;
		}

		/// <summary>
		/// Obtain an attribute from the Attribute list in this AttributeGroup class based on its Name
		/// </summary>
		/// <param name="XmlName">
		/// Name of Attribute
		/// </param>
		/// <returns>
		/// Attribute that has the corresponding name in this AttributeGroup
		/// </returns>
		public AttributeClass Attribute( string XmlName )
		{
			if( this._Attributes != null && this._Attributes.Count > 0 )
			{
				foreach( AttributeClass attr in this._Attributes )
				{

					// Match ignores case, and the first match in list order wins when two
					// attributes differ only by case; a null XmlName throws here.
					if( attr.AttributeName.ToLower().Equals( XmlName.ToLower() ) )
						return attr;
				}
				DAAssemblyException.GenerateWarning( 0x02, 
					"No Attributes were found in this AttributeGroup with the specified XmlName.",
					XmlName );
			}
			else
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"No Attributes were found in this AttributeGroup." );
			}
			return null;
		}

		#endregion Attributes

		#region Obsolete Methods
		/// <summary>
		/// Obtain the Number of Attributes from the AttributeGroup class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use AttributeGroup.AttributeCount instead.
		/// </summary>
		/// <returns>
		/// Number of Attributes in the AttributeGroup
		/// </returns>
		public int NoOfAttributes()
		{
			// Deprecated wrappers warn on every call and then give the same value as the
			// replacement property.
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Number of Attributes from the " +
					"AttributeGroup class, use AttributeGroup.AttributeCount." );

			return this.AttributeCount;
		}

		/// <summary>
		/// Obtain the Name of the AttributeGroup class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use AttributeGroup.TreeName instead.
		/// </summary>
		/// <returns>
		/// String of the Name of the AttributeGroup
		/// </returns>
		public string Name()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Name of the " +
					"AttributeGroup class, use AttributeGroup.TreeName." );

			return this.TreeName;
		}

		/// <summary>
		/// Obtain the Type of the AttributeGroup class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use AttributeGroup.XmlType instead.
		/// </summary>
		/// <returns>
		/// String of the Type of the AttributeGroup
		/// </returns>
		public string Type()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Type of the " +
					"AttributeGroup class, use AttributeGroup.XmlType." );

			return this.XmlType;
		}
		/// <summary>
		/// Obtain the SubType of the AttributeGroup class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use AttributeGroup.XmlSubType instead.
		/// </summary>
		/// <returns>
		/// String of the SubType of the AttributeGroup
		/// </returns>
		public string SubType()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the SubType of the " +
					"AttributeGroup class, use AttributeGroup.XmlSubType." );

			return this.XmlSubType;
		}
		#endregion Obsolete Methods

		#endregion Functions
	};

}
