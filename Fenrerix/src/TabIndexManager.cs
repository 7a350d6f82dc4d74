using System;
using System.Diagnostics;

namespace Fenrerix
{
	/// <summary>
	/// Fixed table of designer controls indexed by tab position 0..MaxTabIndex; a slot is null when
	/// no control holds that position.
	/// </summary>
	public static class TabIndexManager
	{
		/* Tab order handling:

		Every designer control has a BaseTabIndex, and the controls are stored here by their TabIndex.

		When a control is added at a free index, it is simply stored there.  When the index is already taken, the control
		is inserted at that index and every control after it is moved up by one, getting its BaseTabIndex re-numbered.

		When a control is removed, every control after it is moved down by one and re-numbered.

		AdjustIndexes closes any gaps so that the tab indexes are sequential again.
		*/

		/// <summary>
		/// array to store all of the controls by TabIndex
		/// </summary>
		private static Array IndexCollection = Array.CreateInstance(typeof(DesignerControl), MaxTabIndex + 1);

		// eliminate the possibility of a large enough number of controls... 100 should be enough
		private const int MaxTabIndex = 99;

		public static void AddTabIndex(DesignerControl control)
		{
			// A TabIndex above MaxTabIndex or below zero throws here, since the table only has
			// MaxTabIndex + 1 slots.
			if (IndexCollection.GetValue(control.TabIndex) == null)
			{
				IndexCollection.SetValue(control, control.TabIndex);
				return;
			}

			TabIndexManager.InsertIndex(control);
		}
		/// <summary>
		/// Returns the lowest empty slot; when all 100 slots are full it returns 0, which is taken,
		/// so a caller adding there triggers an insert.
		/// </summary>
		public static int GetFirstAvailableIndex()
		{
			for (int i = 0; i <= MaxTabIndex; i++)
			{
				if (IndexCollection.GetValue(i) == null)
				{
					return i;
				}
			}

			return 0;

		}
		/// <summary>
		/// Shifts every slot after index down by one and renumbers each moved control, overwriting
		/// whatever was at index.
		/// </summary>
		public static void RemoveIndex(int index)
		{
			Debug.Print("Remove Index " + index.ToString());
			// Stops at MaxTabIndex - 1 because it reads i + 1; e.g. removing 3 moves slot 4 to 3,
			// 5 to 4, and so on up to 99 to 98.
			for (int i = index; i < MaxTabIndex; i++)
			{
				DesignerControl designerControl = (DesignerControl)IndexCollection.GetValue(i + 1);
				
				if (designerControl != null) designerControl.BaseTabIndex = i;
				
				IndexCollection.SetValue(designerControl, i);
			}

			// clear out the very last index so that it's not sorted twice
			IndexCollection.SetValue(null, MaxTabIndex);
		}

		/// <summary>
		/// Walks from the top down so each slot is copied before it is overwritten; the control in
		/// slot 99 falls off the table.
		/// </summary>
		public static void InsertIndex(DesignerControl control)
		{
			Debug.Print ("Insert Index " + control.TabIndex.ToString());
			int index = control.TabIndex; 
			DesignerControl designerControl = null; 

			for (int i = MaxTabIndex; i > index; i--)
			{
				designerControl = (DesignerControl)IndexCollection.GetValue(i - 1);

				if (designerControl != null) designerControl.BaseTabIndex = i;

				IndexCollection.SetValue(designerControl, i);
			}

			// The inserted control keeps the TabIndex it came with; only the shifted controls are
			// renumbered.
			IndexCollection.SetValue(control, index);
		}

		public static void Clear()
		{
			Array.Clear(IndexCollection, 0, MaxTabIndex + 1);
		}


		/// <summary>
		/// Clamps only the upper bound; a negative newIndex or an empty originalIndex slot is not
		/// guarded against.
		/// </summary>
		public static void ChangeIndex(int originalIndex, int newIndex)
		{	
			if (newIndex > MaxTabIndex) newIndex = MaxTabIndex;
			
			DesignerControl designerControl = (DesignerControl)IndexCollection.GetValue(originalIndex); 
			// BaseTabIndex is set before the remove and insert, since InsertIndex reads the target
			// slot from control.TabIndex.
			designerControl.BaseTabIndex = newIndex;

			// Removing first shifts later controls down, so a move from 2 to 5 lands at slot 5 of
			// the already compacted order.
			TabIndexManager.RemoveIndex(originalIndex);
			TabIndexManager.InsertIndex(designerControl);
		}

		/// <summary>
		/// Closes gaps by pulling the next occupied slot down into each empty one, e.g. controls at
		/// 0, 3, 7 end up at 0, 1, 2.
		/// </summary>
		public static void AdjustIndexes()
		{
			int tabIndex = 0;
			int newIndex = 0;

			// run through the indexes
			do
			{
				// look for an empty index
				if (IndexCollection.GetValue(tabIndex) == null)
				{
					Debug.Print("Index " + tabIndex.ToString() + " is null");
					newIndex = tabIndex + 1;

					// look for the next index that has a control in it
					DesignerControl control;
					do
					{
						control = (DesignerControl)IndexCollection.GetValue(newIndex);
						if (control != null)
						{
							// The source slot is cleared before filling the gap so the control is
							// never listed twice.
							IndexCollection.SetValue(null, newIndex);
							IndexCollection.SetValue(control, tabIndex);
							control.BaseTabIndex = tabIndex;
							Debug.Print("AdjustIndex " + newIndex.ToString() + " " + tabIndex.ToString());
						}

						// Once this search passes MaxTabIndex with no control found, the outer
						// loop also stops because no controls remain above.
						newIndex++;
					} while (newIndex <= MaxTabIndex && control == null);
				}

				tabIndex++;
			} while (tabIndex <= MaxTabIndex && newIndex <= MaxTabIndex);

		}
	}
}
