// Stand-in for Infragistics.Win.UltraWinEditors and the UltraWinMaskedEdit settings: written from
// the Fenrerix callers. The text editor is a TextBox with its editor buttons beside it; the numeric
// editor is a NumericUpDown whose range comes from its mask or its MinValue/MaxValue.
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth, IncludeLiteralsWithPadding }
}

namespace Infragistics.Win.UltraWinEditors
{
	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	public class EditorButtonEventArgs : EventArgs
	{
		public EditorButtonEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}

	public class EditorButton
	{
		public EditorButton() { }
		public EditorButton(string key) { Key = key; }
		public string Key { get; set; }
		public string Text { get; set; }
		public Appearance Appearance { get; set; }
	}

	public class EditorButtonsCollection : CollectionBase
	{
		private readonly UltraTextEditor m_Editor;
		internal EditorButtonsCollection(UltraTextEditor editor) { m_Editor = editor; }
		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public int Add(EditorButton button) { return List.Add(button); }
		protected override void OnInsertComplete(int index, object value) { m_Editor.AddButton((EditorButton)value); }
	}

	/// <summary>A text box; each right-hand editor button is a small button that raises EditorButtonClick.</summary>
	public class UltraTextEditor : UserControl, System.ComponentModel.ISupportInitialize
	{
		private readonly TextBox m_TextBox = new TextBox();
		private readonly EditorButtonsCollection m_ButtonsRight;
		public event EditorButtonEventHandler EditorButtonClick;

		public UltraTextEditor()
		{
			m_ButtonsRight = new EditorButtonsCollection(this);
			m_TextBox.Dock = DockStyle.Fill;
			m_TextBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
			Controls.Add(m_TextBox);
			Height = m_TextBox.PreferredHeight;
		}
		public EditorButtonsCollection ButtonsRight { get { return m_ButtonsRight; } }
		public override string Text { get { return m_TextBox.Text; } set { m_TextBox.Text = value; } }
		public bool ReadOnly { get { return m_TextBox.ReadOnly; } set { m_TextBox.ReadOnly = value; } }
		public object Value { get { return m_TextBox.Text; } set { m_TextBox.Text = Convert.ToString(value); } }
		public Appearance Appearance { get; set; }
		public void BeginInit() { }
		public void EndInit() { }

		internal void AddButton(EditorButton editorButton)
		{
			Button button = new Button();
			button.Text = string.IsNullOrEmpty(editorButton.Text) ? "..." : editorButton.Text;
			button.Dock = DockStyle.Right;
			button.Width = 28;
			// Mono draws no overlaid caption in a button lower than 22; laid out beside its (absent) image, it does
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			button.Click += delegate { if (EditorButtonClick != null) EditorButtonClick(this, new EditorButtonEventArgs(editorButton)); };
			Controls.Add(button);
			m_TextBox.AutoSize = false; // the text box is as high as the button beside it
			m_TextBox.BringToFront();
		}
	}

	/// <summary>A whole-number box; Value is a boxed int.</summary>
	public class UltraNumericEditor : NumericUpDown
	{
		private string m_MaskInput;
		public UltraNumericEditor()
		{
			Minimum = int.MinValue;
			Maximum = int.MaxValue;
		}
		public new object Value
		{
			get { return (int)base.Value; }
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value))); }
		}
		public object MinValue { get { return (int)Minimum; } set { Minimum = Convert.ToDecimal(value); } }
		public object MaxValue { get { return (int)Maximum; } set { Maximum = Convert.ToDecimal(value); } }
		/// <summary>A mask of n digit places ("nnn") allows 0 up to n nines.</summary>
		public string MaskInput
		{
			get { return m_MaskInput; }
			set
			{
				m_MaskInput = value;
				int digits = value == null ? 0 : value.Replace(",", "").Replace("-", "").Length;
				if (digits > 0 && digits < 10)
				{
					Minimum = value.StartsWith("-") ? -(decimal)(Math.Pow(10, digits) - 1) : 0;
					Maximum = (decimal)(Math.Pow(10, digits) - 1);
				}
			}
		}
		/// <summary>Entered by Tab or click, the box selects its text (after the click has placed the caret), so typing replaces it.</summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			BeginInvoke((MethodInvoker)delegate { Select(0, Text.Length); });
		}
		public char PromptChar { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
		public Appearance Appearance { get; set; }
	}
}
