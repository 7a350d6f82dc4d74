/*
 * Wraps a designer object for the property grid so that only chosen properties show. Every
 * ICustomTypeDescriptor member forwards to TypeDescriptor for the wrapped object with
 * noCustomTypeDesc set to true, so that object's own custom descriptor, if any, is bypassed. Both
 * GetProperties overloads send the result through RemoveNonAppearanceProperties, which keeps the
 * names IsDisplayableName accepts; derived filters override IsDisplayableName to choose another
 * set. GetPropertyOwner hands back the wrapped object, so edits in the grid land on it rather than
 * on the wrapper.
 */
using System;

namespace Fenrerix
{
	// This class implements the ICustomTypeDescriptor interface.
	// It is used to filter the properties exposed to the Property Grid.
	public class DesignerControlPropertyFilter : 
		System.ComponentModel.ICustomTypeDescriptor
	{
		/// <summary>
		/// Set once by the constructor; every member reads it.
		/// </summary>
		protected object		m_ActualObject = null; 


		public DesignerControlPropertyFilter(object actualObject)
		{
			m_ActualObject = actualObject;
		}


		public System.ComponentModel.TypeConverter GetConverter()
		{
			return System.ComponentModel.TypeDescriptor.GetConverter(m_ActualObject, true);
		}


		public System.ComponentModel.EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return System.ComponentModel.TypeDescriptor.GetEvents(m_ActualObject, attributes, true);
		}


		public System.ComponentModel.EventDescriptorCollection GetEvents()
		{
			return System.ComponentModel.TypeDescriptor.GetEvents(m_ActualObject, true);
		}

		public string GetComponentName()
		{
			return System.ComponentModel.TypeDescriptor.GetComponentName(m_ActualObject, true);
		}


		public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
		{
			// Property descriptors read and write through this owner, so returning the wrapped
			// object, not this, makes the grid change the real control.
			return m_ActualObject;
		}


		public System.ComponentModel.AttributeCollection GetAttributes()
		{
			return System.ComponentModel.TypeDescriptor.GetAttributes(m_ActualObject, true);
		}


		public System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// TypeDescriptor applies the attribute filter first; the name filter below then
			// narrows the result further.
			System.ComponentModel.PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties(m_ActualObject, attributes, true);
			return RemoveNonAppearanceProperties(pdc);
		}


		public System.ComponentModel.PropertyDescriptorCollection GetProperties()
		{
			System.ComponentModel.PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties(m_ActualObject, true);

            return RemoveNonAppearanceProperties(pdc);
		}


		public object GetEditor(Type editorBaseType)
		{
			return System.ComponentModel.TypeDescriptor.GetEditor(m_ActualObject, editorBaseType, true);
		}


		public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultProperty(m_ActualObject, true);
		}


		public System.ComponentModel.EventDescriptor GetDefaultEvent()
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultEvent(m_ActualObject, true);
		}


		public string GetClassName()
		{
			return System.ComponentModel.TypeDescriptor.GetClassName(m_ActualObject, true);
		}


		// This custom method interfaces with derived classes to determine which properties are allowed
		// or disallowed in the PropertyGrid UI on the client form.
		protected System.ComponentModel.PropertyDescriptorCollection RemoveNonAppearanceProperties(System.ComponentModel.PropertyDescriptorCollection pdc)
		{
			System.Collections.ArrayList props = new System.Collections.ArrayList();
			// Walks from last to first, so the kept descriptors come out in reverse order: for pdc
			// X, Y, Width the result is Width, Y, X.
			for (int i = pdc.Count - 1; i >= 0; i--)
			{
				System.ComponentModel.PropertyDescriptor pd = pdc[i];
				string name = pd.Name;
				
				// Derived classes can opt which properties are to be disallowed from the 
				// PropertyGrid by overriding the IsDisplayableName() method.
				if (IsDisplayableName(name))
				{
					props.Add(pd);
				}
			}

			// When no name passes, an empty collection is built from a null array rather than
			// returning null.
			if (props.Count > 0)
				return new System.ComponentModel.PropertyDescriptorCollection((System.ComponentModel.PropertyDescriptor[])props.ToArray (typeof(System.ComponentModel.PropertyDescriptor)));
			else
				return new System.ComponentModel.PropertyDescriptorCollection (null);
		}


		// Determines which properties are shown in the PropertyGrid.
		protected virtual bool IsDisplayableName(string propertyName)
		{
			// Exact, case-sensitive name match; every name not listed, Text among them, is hidden
			// in the base filter.
			switch (propertyName)
			{
				case "LabelPosition":
				case "FieldName":
				case "FieldLength":
				case "Items":
				case "FieldLabel":
				case "TabPosition":
				case "Originate":
				case "Assign":
				case "Postpone":
				case "Investigate":
				case "Resolve":
				case "Verify":
				case "Fail":
				case "Close":
				case "Append":
				case "Modify":
				case "NumericType":
				case "Mode":
				case "ParentFieldName":
				case "Sorted":
				case "DefaultValue":
				case "EntryRequired":
				case "Width":
				case "X":
				case "Y":
				case "FieldType":
				case "TabIndex":
				case "TestProperty":
					return true;
				default:
					return false;
			}


		}

	}
}
