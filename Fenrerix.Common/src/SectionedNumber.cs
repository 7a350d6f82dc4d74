/*
 * Holds a dotted number such as "1.2.10" as display text and converts it to a database string in
 * which each section is zero-padded to five digits. With that fixed width, ordinary string
 * comparison orders numbers section by section, which CompareTo relies on. Subsection and
 * CompareTo both go through DatabaseValue, and a null or empty display value maps to DBNull.
 */
using System;

namespace Fenrerix
{
	public class SectionedNumber : IComparable
	{
		string m_DisplayValue;
		
		public SectionedNumber()
		{
		}
		
		public SectionedNumber(string displayValue)
		{
			// Invalid text leaves m_DisplayValue null, so the object acts as empty: SectionCount
			// is 0 and DatabaseValue is DBNull.
			if (IsValidSectionedNumber(displayValue.Trim()))
			{
				m_DisplayValue = displayValue.Trim();
			}
			else
			{
			}
		}
		
		/// <summary>
		/// Checks whether a string is a valid sectioned number
		/// </summary>
		public static bool IsValidSectionedNumber(string text)
		{
			// check each section
			string[] sections = text.Split('.');
			// At most ten sections, each one to five characters that parse as an Int32.
			if (sections.Length > 10) return false;
			
			for (int i=0; i < sections.Length; i++)
			{
				// a section can't be empty
				if (sections[i].Length < 1 || sections[i].Length > 5) return false;
					
				// check section is an integer
				int integer;
				if (!Int32.TryParse(sections[i], out integer)) return false;
			}

			return true;
		}
		
		public string DisplayValue
		{
			get
			{
				return m_DisplayValue;
			}
			
			set
			{
				m_DisplayValue = value;
			}
		}

		public object DatabaseValue
		{
			get
			{
				if (m_DisplayValue == null) return DBNull.Value;
				if (m_DisplayValue == "") return DBNull.Value;

				string[] sections = m_DisplayValue.Split('.');
				string databaseValue = "";
				for (int i=0; i < sections.Length; i++)
				{
					// For example, "1.20" becomes "00001" + "00020" = "0000100020".
					databaseValue += String.Format("{0}", sections[i]).PadLeft(5, '0');
				}
				
				return databaseValue;
			}
			
			set
			{
				// Reset first so that DBNull leaves an empty, not stale, display value.
				m_DisplayValue = "";
				
				if (value == DBNull.Value) return;
				
				string dbValue = (string) value;
				// Integer division drops any characters beyond the last full five; "0000100020"
				// gives two sections and Convert.ToInt32 strips the zeros, giving "1.20".
				int dbSectionCount = dbValue.Length / 5;
				
				for (int i=0; i < dbSectionCount; i++)
				{
					if (i != 0) m_DisplayValue += ".";
					m_DisplayValue += Convert.ToInt32(dbValue.Substring(i*5, 5));
				}
			}
		}
		
		public int SectionCount
		{
			get
			{
				if (m_DisplayValue == null) return 0;
				if (m_DisplayValue == "")   return 0;
				string[] sections = this.m_DisplayValue.Split('.');
				return sections.Length;
			}
		}
		
		public SectionedNumber Subsection
		{
			get
			{
				SectionedNumber subSection = new SectionedNumber();
				if (SectionCount > 1)
				{
					// Dropping the first five characters removes the first section, so "1.20.3"
					// yields "20.3"; a single section yields an empty number.
					subSection.DatabaseValue = ((string) DatabaseValue).Substring(5);
				}
				
				return subSection;
			}
		}
		
		public int SectionValue(int section)
		{
			// identify each section
			if (this.m_DisplayValue == null) return 0;
			if (this.m_DisplayValue == "")   return 0;
			
			string[] sections = this.m_DisplayValue.Split('.');
			// Sections are numbered from 1; asking past the last section returns 0.
			if (section > sections.Length) return 0;
			
			return int.Parse(sections[section-1]);
		}
		
		public int CompareTo(object o)
		{
			SectionedNumber otherSectionedNumber = (SectionedNumber) o;

			// Empty numbers sort before any value.
			if (this.DatabaseValue == DBNull.Value && otherSectionedNumber.DatabaseValue == DBNull.Value) return 0;
			if (this.DatabaseValue == DBNull.Value) return -1;
			if (otherSectionedNumber.DatabaseValue == DBNull.Value) return 1;

			
			// Padding makes "2" ("00002") sort before "10" ("00010"), and "1" before "1.1" because
			// it is a shorter prefix.
			return string.Compare((string) this.DatabaseValue, (string) otherSectionedNumber.DatabaseValue);
		}
	}
}
