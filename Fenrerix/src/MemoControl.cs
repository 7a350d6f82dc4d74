/*
 * Extends a rich text box into a memo editor that stores attachments and hyperlinks as character
 * ranges inside its text, paints them as coloured, underlined runs, and refuses edits to a
 * protected prefix. Each editing path changes the text and then moves the stored starts by the
 * change in length. The paths are typed keys, drops, menu commands and the link dialogs.
 * CheckLinkMarkers then snaps any link whose text has drifted to its nearest match and repaints.
 * OnKeyDown and OnKeyUp share the length and caret taken before a key, so they must run in that
 * order. Status bar, menus and message boxes go through the owning problem report form, whose menu
 * delegates OnEnter points at this control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fenrerix
{
        internal class MemoControl : RichTextBox
        {
                /// <summary>
                /// State used by ManageLinkMarking. Default moves to LinkIsSelected when an action
                /// leaves a non-empty selection. LinkIsSelected moves to DoMarkLinks once the
                /// selection is empty again. DoMarkLinks repaints every link and returns to
                /// Default. HandlePaste sets DoMarkLinks directly when it brought links with it.
                /// </summary>
                private enum MarkLinkState { Default, LinkIsSelected, DoMarkLinks }
                /// <summary>
                /// Public so the owning form can read and fill it. Each entry's Start is a
                /// character index into Text, and FieldName ties the entry to a control's Name.
                /// UpdateLinkPositions only shifts entries whose FieldName equals this control's
                /// Name, while MarkLinks and CheckLinkMarkers walk every entry in the list.
                /// </summary>
                public List<Attachment> Attachments = new List<Attachment>();
                /// <summary>
                /// Same positional scheme as Attachments. LinkText is the run of characters in the
                /// box and Url is the address that a double click opens.
                /// </summary>
                public List<Hyperlink> Hyperlinks = new List<Hyperlink>();

                /// <summary>
                /// Text length and caret position captured on the first KeyDown of a run (the length
                /// again by a paste, which moves the links itself), compared on the first KeyUp to
                /// find how far the following links moved.
                /// </summary>
                private int m_Length;
                private int m_SelectionStart;
                /// <summary>
                /// Set by OnEnter and cleared by the next KeyDown in this box. If it is still set
                /// at KeyUp, that KeyUp belongs to a key pressed elsewhere, such as the Tab that
                /// moved focus here. OnKeyUp then skips the link-position pass, and a Tab puts the
                /// caret at the end of the text.
                /// </summary>
                private bool m_JustGotFocus = false;
                /// <summary>
                /// Characters from 0 up to this length are protected. Zero means nothing is
                /// protected. InProtectedArea compares only the caret with this value, never the
                /// selection's end.
                /// </summary>
                private int m_ProtectedTextLength = 0;
                /// <summary>
                /// Copies of the links that lay wholly inside the last copied selection, with Start
                /// made relative to that selection's start. Only HandleCopy refills these lists;
                /// HandlePaste reads them on every paste and adds new entries from them at the
                /// paste point.
                /// </summary>
                private List<Attachment> m_AttachmentsClipboard = new List<Attachment>();
                private List<Hyperlink> m_HyperlinksClipboard = new List<Hyperlink>();
                /// <summary>
                /// A held key repeats KeyDown without KeyUp. These counters ensure that only the
                /// first KeyDown of a run records the starting length and caret, and only the first
                /// KeyUp after it applies the length difference to the links.
                /// </summary>
                private int m_ConsecutiveKeyDowns = 0;
                private int m_ConsecutiveKeyUps = 0;
                /// <summary>
                /// Caret positions at the last and the one-before-last mouse up, shifted along by
                /// OnMouseUp. OnDoubleClick takes the caret back from one of them to undo the word
                /// selection a double click makes.
                /// </summary>
                private int m_PreviousStart1 = 0;
                private int m_PreviousStart2 = 0;
                private MarkLinkState m_MarkLinkState = MarkLinkState.Default;

                public MemoControl()
                {
                        this.SuspendLayout();
                        this.ResumeLayout(false);
                        // With DetectUrls off, the box styles no URLs by itself; the only link
                        // styling is what MarkLinks and the Mark methods apply from the two lists.
                        // EnableAutoDragDrop lets drops reach OnDragDrop, which turns a dropped
                        // file into an attachment.
                        this.DetectUrls = false;
                        this.EnableAutoDragDrop = true;
                }

                /// <summary>
                /// AppendTemplate and ProtectExistingText also set this value, moving it to the
                /// current text length; the setter lets the form place the boundary directly.
                /// </summary>
                public int ProtectedTextLength
                {
                        get { return m_ProtectedTextLength; }
                        set { m_ProtectedTextLength = value; }
                }

                /// <summary>
                /// Repaints all link styling from scratch. It resets the whole text to the plain
                /// colour and a regular font, then paints each attachment and each hyperlink at its
                /// stored Start. The user's selection is restored at the end. It works by moving
                /// the selection, so SelectionStart read between its steps is not the user's caret.
                /// </summary>
                public void MarkLinks()
                {
                        Debug.Print("MarkLinks");
                        // Saved first because the painting selects every link in turn; without
                        // this the caret would end on the last link painted.
                        int selStart = this.SelectionStart;
                        int selLength = this.SelectionLength;

                        this.SelectionStart = 0;
                        this.SelectionLength = this.Text.Length;
                        // Read-only memos use the program's read-only text colour, the same one
                        // the ReadOnly setter gives ForeColor, so the reset matches the box.
                        if (ReadOnly)
                                this.SelectionColor = Program.ReadOnlyForeColor;
                        else
                                this.SelectionColor = SystemColors.WindowText;
                        // A whole-text selection that mixes fonts can make SelectionFont null (under
                        // Mono, mixed styles do too): the control's font stands in then.
                        this.SelectionFont = new Font(this.SelectionFont ?? this.Font, FontStyle.Regular);

                        // Attachments are painted before hyperlinks, so where a stored attachment
                        // and hyperlink share characters, the hyperlink's blue is what remains.
                        foreach (Attachment attachment in this.Attachments)
                                this.MarkAttachment(attachment);

                        foreach (Hyperlink hyperlink in this.Hyperlinks)
                                this.MarkHyperlink(hyperlink);

                        this.SelectionStart = selStart;
                        this.SelectionLength = selLength;
                }

                /// <summary>
                /// Hides the base property so that switching mode also restyles the box. Read-only
                /// gets the program's read-only colours and leaves the tab order; editable gets the
                /// system window colours and tab stop back. Code holding this control typed as
                /// RichTextBox reaches the base property and skips this styling.
                /// </summary>
                public new bool ReadOnly
                {
                        set
                        {
                                base.ReadOnly = value;
                                if (value)
                                {
                                        this.BackColor = Program.ReadOnlyBackColor;
                                        this.ForeColor = Program.ReadOnlyForeColor;
                                        this.TabStop = false;
                                }
                                else
                                {
                                        this.TabStop = true;
                                        this.BackColor = SystemColors.Window;
                                        this.ForeColor = SystemColors.WindowText;
                                }
                        }
                        get
                        {
                                return base.ReadOnly;
                        }
                }

                // Simplifies logic related to the read-only and note-writer situations
                private bool InViewMode()
                {
                    return this.ReadOnly;
                }

                /// <summary>
                /// Appends a template line by line after substituting $U with the current user's
                /// name, $T with the time and $D with the date. A line starting with ! is written
                /// without the ! and moves the protected length to the end of that line. Protected
                /// text therefore ends after the last such line and covers everything before it,
                /// including unmarked template lines and text already in the box. A null template
                /// appends nothing.
                /// </summary>
                public void AppendTemplate(string template)
                {
                        if (template == null)
                                return;
                        template = template.Replace("$U", Program.User.Username);
                        // The sortable format puts the date in the first ten characters and T at
                        // index 10, so Substring(11, 5) is hours and minutes on a 24-hour clock,
                        // such as 14:05.
                        string time = string.Format("{0:s}", DateTime.Now).Substring(11, 5);
                        template = template.Replace("$T", string.Format("{0}", time));
                        // MMM takes the current culture's abbreviated month name, so the date text
                        // depends on the machine's culture settings.
                        template = template.Replace("$D", string.Format("{0:dd}-{0:MMM}-{0:yyyy}", DateTime.Today));
                        // CRLFs are folded to LF first so Split('\n') yields one entry per line
                        // without a stray \r. A template ending in a newline gives a final empty
                        // entry, which appends one more empty line.
                        template = template.Replace("\r\n", "\n");
                        string[] lines = template.Split('\n');
                        for (int i = 0; i < lines.Length; ++i)
                        {
                                if (lines[i].StartsWith("!"))
                                {
                                        lines[i] = lines[i].Substring(1);
                                        this.Text = this.Text + lines[i] + Environment.NewLine; // no idea why, but this insists on \r\n and will not accept "\n"
                                        // Text.Length here already includes the newline just
                                        // added, so the caret at the start of the following line
                                        // is outside the protected area.
                                        m_ProtectedTextLength = this.Text.Length;
                                }
                                else
                                {
                                        this.Text = this.Text + lines[i] + Environment.NewLine;
                                }
                        }
                }

                /// <summary>
                /// Leaves exactly one newline at the end of the text, so the protected part ends
                /// with a line break and the user's text starts on a new line. Text ending in three
                /// newlines loses two, and text ending in none gains one. Text that is empty or
                /// only whitespace is left as it is.
                /// </summary>
                private void TrimCRLFs()
                {
                        // Note: do NOT change "\r\n" to "\n", because then this.Text.Length determines the
                        // number of \n chars which will be interpreted as one \r\n.
                        // (Environment.NewLine: Mono's text box keeps \r\n as two characters, and the
                        // report's XML brings them back as one, which would shift the links.)

                        if (this.Text.Trim() == "") // if it's just CRLFs, don't adjust at all
                                return;

                        // remove any trailing CRLFs in the window
                        while (this.Text.EndsWith(Environment.NewLine + Environment.NewLine))
                        {
                                // Removes one newline per pass; the loop stops once only a single
                                // trailing newline remains.
                                this.Text = this.Text.Remove(this.Text.Length - Environment.NewLine.Length);
                        }
                        // add one trailing CRLF to separate the protected text from the rest
                        if (!this.Text.EndsWith(Environment.NewLine))
                                this.Text = this.Text + Environment.NewLine;
                }

                /// <summary>
                /// Trimming runs first so the protected length counts the one separating newline.
                /// From then on, only text at or after that position can be edited.
                /// </summary>
                public void ProtectExistingText()
                {
                        TrimCRLFs();
                        m_ProtectedTextLength = this.Text.Length;
                }

                /// <summary>
                /// Goes through the owning problem report form's AttachmentAlreadyExists rather
                /// than this control's own method. When Program finds no such form, nothing counts
                /// as a duplicate.
                /// </summary>
                private bool IsDuplicateAttachment(Attachment attachment)
                {
                        ProblemReportForm prform = Program.GetProblemReportForm(this);
                        if (prform != null)
                                return prform.AttachmentAlreadyExists(attachment);
                        return false;
                }

                /// <summary>
                /// Only Filename, the name without its folder, is compared, using ordinal
                /// case-sensitive string equality. Two files with the same name in different
                /// folders therefore count as the same attachment.
                /// </summary>
                public bool AttachmentAlreadyExists(Attachment attachment)
                {
                        foreach (Attachment anAttachment in Attachments)
                        {
                                if (attachment.Filename == anAttachment.Filename)
                                        return true;
                        }
                        return false;
                }

                /// <summary>
                /// Only the caret is tested. A selection that starts at the protected length or
                /// later counts as editable, and one that starts before it does not, whatever its
                /// length. With a protected length of 10, caret 9 is protected and caret 10 is not.
                /// </summary>
                private bool InProtectedArea()
                {
                        if (this.SelectionStart < m_ProtectedTextLength)
                                return true;
                        return false;
                }

                /// <summary>
                /// Only a read-only box refuses the drag here. The base handler is not called, and
                /// for an editable box Effect is left unchanged.
                /// </summary>
                protected override void OnDragEnter(DragEventArgs drgevent)
                {
                        if (this.ReadOnly)
                                drgevent.Effect = DragDropEffects.None;
                }

                protected override void OnDragDrop(DragEventArgs drgevent)
                {
                        drgevent.Effect = DragDropEffects.None;     // 5SEP08 added so that pathnames with too few files won't
                                                                                        // be interpreted as hyperlinks drops
                        this.Focus();

                        // The test uses the caret as it stands when the drop arrives. The
                        // protected panel is shown for a caret in protected text, and the drop is
                        // then refused with a warning.
                        this.ShowProtectedStatusPanel(this.InProtectedArea());
                        if (InProtectedArea())
                        {
                                Console.Beep();
                                UIMessageBox.Show(Program.Text.CantAttachInProtected, Program.Text.AttachDocument,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
// If inserting a attachment at the beginning or end of an attachment, insert a blank
// before the new attachment to separate the two transitions. Thus the next
// CheckLinkMarkers works right.

                    if (CursorIsRightAfterOrInAttachment())
                    {
                        // GetAttachmentAtCursor matches Start through Start plus Length inclusive,
                        // a wider range than the check above, so it returns an entry here. The
                        // caret moves to that entry's End, a space goes in, and the dropped file's
                        // name is inserted after it. UpdateLinkPositions does not shift the
                        // following links for this space; CheckLinkMarkers re-finds them after the
                        // insert.
                        Attachment CurrentAttachment = GetAttachmentAtCursor();
                        SelectionStart = CurrentAttachment.End;
                        SelectedText = " ";
                    }


                                // Only file drops are handled, and of several files dropped at
                                // once only the first path is used. Other data, such as dragged
                                // text, returns here with Effect set to None.
                                object data = drgevent.Data.GetData(DataFormats.FileDrop);
                                if (data == null)
                                        return;
                                string pathname = (((string[])data))[0];

                                // disallow dragging a folder
                                // 12JUN09 found this fix while researching why drags of a hyperlink aren't
                                // working right. Seems that when one drags a hyperlink, the FileDrop returns the
                                // URL and it's interpreted as a FOLDER path to an IIS folder.
                                if (System.IO.Directory.Exists(pathname))
                                {
                                                Console.Beep();
                                                UIMessageBox.Show(Program.Text.MsgCantAttachFolder, Program.Text.AttachDocument,
                                                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                                // After the insert, the owning form is activated and
                                                // the box focused again, so the window comes forward
                                                // with the caret in this memo after a drag from
                                                // another program.
                                                this.InsertAttachment(pathname);
                                                ProblemReportForm prform = Program.GetProblemReportForm(this);
                                                prform.Activate();
                                                this.Focus();
                                }
                        }
                }

                /// <summary>
                /// Writes the file name plus a trailing space over the selection at the caret and
                /// paints the name. It shifts every link starting at Start+1 or later by the
                /// attachment's Length plus one for the space, so a length of 8 inserted at 20
                /// moves a link at 30 to 39. The new entry's own Start is below that threshold and
                /// stays put. CheckLinkMarkers then re-finds any link that sat exactly at the
                /// caret.
                /// </summary>
                private void InsertAttachment(Attachment attachment)
                {
                        Attachments.Add(attachment);
                        this.SelectedText = attachment.Filename + " ";
                        this.MarkAttachment(attachment);
                        UpdateLinkPositions(attachment.Start + 1, attachment.Length + 1);
                        CheckLinkMarkers();
                        // MarkAttachment, and MarkLinks if CheckLinkMarkers calls it, leave the
                        // name selected. So the selection is collapsed first, and the caret is
                        // then set just past the inserted space.
                        this.SelectionLength = 0;
                        this.SelectionStart = this.SelectionStart + attachment.Length + 1;
                }

                /// <summary>
                /// Bound to the form's Attach Document command in OnEnter. The protected check uses
                /// the caret. Outside protected text a file dialog picks the file, and any result
                /// other than OK changes nothing.
                /// </summary>
                private void AttachDocument_Click()
                {
                        if (InProtectedArea())
                        {
                                Console.Beep();
                                UIMessageBox.Show(Program.Text.CantAttachInProtected, Program.Text.AttachDocument,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                                OpenFileDialog fileDlg = new OpenFileDialog();
                                fileDlg.Title = Program.Text.AttachDocument;
                                DialogResult result = fileDlg.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                        string pathname = fileDlg.FileName;
                                        this.InsertAttachment(pathname);
                                }
                        }
                }

                /// <summary>
                /// Acts through the problem report form that holds this control.
                /// </summary>
                private void SaveAttachmentAs_Click()
                {
                    Program.GetProblemReportForm(this).HandleSaveAttachmentAs(this.CurrentAttachment());
                }

                /// <summary>
                /// Builds an attachment at the caret from a path, named by the file name alone and
                /// tied to this control by Name. If the name is a duplicate, the user is asked: No
                /// cancels, and Yes inserts the entry with an empty Pathname. A non-duplicate goes
                /// through OkToAttachFile, which may ask about a large file first.
                /// </summary>
                private void InsertAttachment(string pathname)
                {
                        FileInfo fi = new FileInfo(pathname);

                        Attachment attachment = new Attachment();
                        attachment.Start = this.SelectionStart;
                        attachment.Filename = fi.Name;
                        attachment.Pathname = pathname;
                        attachment.FieldName = this.Name;

                        if (this.IsDuplicateAttachment(attachment))
                        {
                                string msg = string.Format(Program.Text.MsgAttachmentAlreadyExists, attachment.Filename);
                                DialogResult result = UIMessageBox.Show(msg, Program.Text.AttachDocument,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.No)
                                        return;
                                // An empty Pathname sends the test below straight to
                                // InsertAttachment, skipping the size prompt.
                                attachment.Pathname = "";
                        }

                        if (attachment.Pathname == "")
                                this.InsertAttachment(attachment);
                        else if (OkToAttachFile(attachment.Pathname))
                                this.InsertAttachment(attachment);
                }

                /// <summary>
                /// Paints one attachment by selecting Filename.Length characters from Start, and
                /// leaves them selected; callers restore or move the selection. The new Font keeps
                /// the current family and size but sets Underline as its only style, so any bold or
                /// italic on that text is dropped.
                /// </summary>
                private void MarkAttachment(Attachment attachment)
                {
                        Debug.Print("MarkAttachment");
                        this.SelectionStart = attachment.Start;
                        this.SelectionLength = attachment.Filename.Length;
                        this.SelectionColor = Color.Green;
                        this.SelectionFont = new Font(this.SelectionFont, FontStyle.Underline);
                }

                /// <summary>
                /// Same as MarkAttachment, using LinkText's length and blue.
                /// </summary>
                private void MarkHyperlink(Hyperlink hyperlink)
                {
                        Debug.Print("MarkHyperlink");
                        this.SelectionStart = hyperlink.Start;
                        this.SelectionLength = hyperlink.LinkText.Length;
                        this.SelectionColor = Color.Blue;
                        this.SelectionFont = new Font(this.SelectionFont, FontStyle.Underline);
                }

                /// <summary>
                /// Integer division rounds the size down to whole kilobytes, and the user is asked
                /// only when that value is above the alert size. With an alert size of 100, a
                /// 102,400-byte file is 100 KB and passes silently, while a 103,424-byte file is
                /// 101 KB and prompts. FileInfo.Length throws FileNotFoundException for a path that
                /// does not exist.
                /// </summary>
                private bool OkToAttachFile(string pathname)
                {
                        FileInfo fi = new FileInfo(pathname);
                        long Kbytes = fi.Length / 1024;
                        if (Kbytes > Program.CacheSettings.AttachmentAlertSize)
                        {
                                string msg = string.Format(Program.Text.MsgAttachmentSizeAlertUpload, fi.Name, Kbytes);
                                DialogResult result = UIMessageBox.Show(msg, Program.Text.AttachDocument,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.No)
                                        return false;
                        }
                        return true;
                }

                /// <summary>
                /// Adds difference, negative for deletions, to the Start of each link of this
                /// control that begins at or after start. A link flagged JustPasted is skipped once
                /// and its flag cleared, because HandlePaste has already placed it. For example,
                /// typing one character at 10 with links at 10 and 25 calls this with start 10 and
                /// difference 1, which moves them to 11 and 26.
                /// </summary>
                private void UpdateLinkPositions(int start, int difference)
                {
                        Debug.Print("UpdateLinkPositions: start={0}, diff={1}", start, difference);
                        foreach (Attachment attachment in Attachments)
                        {
                                if (attachment.FieldName == this.Name)
                                { // only update links associated with this memo control
                                        if (attachment.Start >= start)
                                        { // only update links after the start
                                                if (attachment.JustPasted) // if a copied attachment, just fix the start and leave
                                                        attachment.JustPasted = false;
                                                else
                                                        attachment.Start += difference;
                                        }
                                }
                        }
                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                if (hyperlink.FieldName == this.Name)
                                { // only check links associated with this memo control
                                        if (hyperlink.Start >= start)
                                        { // only update links after the start
                                                if (hyperlink.JustPasted) // if a copied hyperlink, just fix the start and leave
                                                        hyperlink.JustPasted = false;
                                                else
                                                        hyperlink.Start += difference;
                                        }
                                }
                        }
                }

// During add and delete changes, the link starting locations may be off by
// one or two characters. This routine checks the filename under each start
// character and if not matched, searches within a window for the link name

                private void CheckLinkMarkers()
                {
                        // Collected over both loops so the whole text is repainted at most once,
                        // at the end.
                        bool markingsChanged = false;
                        string check;
                        foreach (Attachment attachment in Attachments)
                        {
                                check = "";
                                try
                                {
                                                // Substring throws when Start, or Start plus the
                                                // name's length, lies outside the text, for instance
                                                // after the text under a link was deleted. check
                                                // then stays empty and differs from the name, so the
                                                // entry is searched for like any other mismatch.
                                                check = this.Text.Substring(attachment.Start, attachment.Filename.Length);
                                }
                                        catch   
                                {
                                                Debug.Print("CheckLinkMarkers: exception"); 
                                }
                                finally
                                { 
                                // The comparison sits in finally so that a mismatch and a failed
                                // Substring both lead to the search.
                                if (check != attachment.Filename)
                                {
                                        // markingsChanged is set even when the search finds no
                                        // occurrence and Start stays as it was, so such a link
                                        // causes a repaint on every call.
                                        AdjustThisAttachment(attachment);
                                        markingsChanged = true;
                                        }
                                }
                                       }
                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                check = "";
                                try
                                {
                                                check = this.Text.Substring(hyperlink.Start, hyperlink.LinkText.Length);
                                }
                                catch   
                                {
                                                Debug.Print("CheckLinkMarkers: exception"); 
                                }
                                finally
                                { 
                                if (check != hyperlink.LinkText)
                                {
                                        AdjustThisHyperlink(hyperlink);
                                        markingsChanged = true;
                                }
                        }
                        }
                        // MarkLinks repaints from the corrected starts. When every link still
                        // matched, the styling is left alone.
                        if (markingsChanged)
                                this.MarkLinks();
                }

                /// <summary>
                /// Finds every occurrence of the file name in the text and moves Start to the one
                /// nearest the old Start. On a tie the earlier occurrence wins, because only a
                /// strictly smaller distance replaces the best. With Start 12 and the name at 5 and
                /// 14, the distances 7 and 2 pick 14. If the name no longer appears, Start is
                /// unchanged.
                /// </summary>
                private void AdjustThisAttachment(Attachment attachment)
                {
                        int startOfBestCandidate = -1;
                        int startCandidate = -1;
                        // Starting at the text length means an occurrence at least that far from
                        // the old Start is never chosen; that can happen only when the old Start
                        // lies beyond the text.
                        int minDist = this.Text.Length;

                        Debug.Print("Find Attachment: {0} start {1}", attachment.Filename, attachment.Start);

                        do
                        {
                                Debug.Print("Find Attachment: start={0} startCandidate={1}", startOfBestCandidate, startCandidate);

                                // Each search begins one past the previous hit, starting from 0,
                                // so overlapping occurrences are found as well. IndexOf(string,
                                // int) compares using the current culture.
                                startCandidate = this.Text.IndexOf(attachment.Filename, startCandidate + 1);
                                if (startCandidate != -1)
                                { // found one
                                        int dist = Math.Abs(attachment.Start - startCandidate);
                                        if (dist < minDist)
                                        {
                                                minDist = dist;
                                                startOfBestCandidate = startCandidate;
                                        }
                                }
                        }
                        while (startCandidate != -1);

                        if (startOfBestCandidate != -1)
                                attachment.Start = startOfBestCandidate;
                }

                /// <summary>
                /// Same nearest-occurrence search as AdjustThisAttachment, applied to LinkText.
                /// </summary>
                private void AdjustThisHyperlink(Hyperlink hyperlink)
                {
                        int startOfBestCandidate = -1;
                        int startCandidate = -1;
                        int minDist = this.Text.Length;

                        Debug.Print("Find Hyperlink: {0} start {1}", hyperlink.LinkText, hyperlink.Start);

                        do
                        {
                                Debug.Print("Find Hyperlink: start={0} startCandidate={1}", startOfBestCandidate, startCandidate);

                                startCandidate = this.Text.IndexOf(hyperlink.LinkText, startCandidate + 1);
                                if (startCandidate != -1)
                                { // found one
                                        int dist = Math.Abs(hyperlink.Start - startCandidate);
                                        if (dist < minDist)
                                        {
                                                minDist = dist;
                                                startOfBestCandidate = startCandidate;
                                        }
                                }
                        }
                        while (startCandidate != -1);

                        if (startOfBestCandidate != -1)
                                hyperlink.Start = startOfBestCandidate;
                }

                /// <summary>
                /// Puts plain text on the clipboard, and keeps private copies of the links it fully
                /// contains; a cut widens the selection to whole attachments and copies again.
                /// </summary>
                private void HandleCopy()
                {
                        // An empty selection leaves both the system clipboard and the stored link
                        // copies as they were, so a later paste still carries the previous copy's
                        // links.
                        if (this.SelectedText == "")
                                return;

                        Debug.Print("HandleCopy:");
                        // Only plain text goes onto the clipboard. Link positions reach
                        // HandlePaste through the two lists below, not through the clipboard.
                        Clipboard.SetText(this.SelectedText);
                        m_AttachmentsClipboard.Clear();
                        foreach (Attachment attachment in Attachments)
                        {
                                // An attachment is kept only when the selection contains it from
                                // Start through End; one that is cut partway is not copied.
                                // Hyperlinks use the same containment rule through
                                // SelectedTextIncludesHyperlink.
                                if (SelectionStart <= attachment.Start && attachment.End <= SelectionStart + SelectionLength)
                                {
                                        // Start is made relative to the selection: a link at 30 in
                                        // a selection starting at 25 is kept as 5, and HandlePaste
                                        // adds the paste point back.
                                        Attachment clone = Helper<Attachment>.Clone(attachment);
                                        clone.Start -= this.SelectionStart; // 29JUN09 subtract out the insert location
                                        m_AttachmentsClipboard.Add(clone);
                                }
                        }
                        m_HyperlinksClipboard.Clear();
                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                if (SelectedTextIncludesHyperlink(hyperlink))
                                {
                                        Hyperlink clone = Helper<Hyperlink>.Clone(hyperlink);
                                        clone.Start -= this.SelectionStart; // 29JUN09 subtract out the insert location
                                        m_HyperlinksClipboard.Add(clone);
                                }
                        }
                }

                private void HandleCut()
                {
                        int length = this.Text.Length;
                        // HandleCopy fills the clipboard with this selection. If the selection
                        // touches an attachment, SelectOverlappedAttachments inside HandleDelete
                        // sees that the selection matches the clipboard and copies the widened
                        // selection again, so the cut carries whole attachments. If HandleDelete
                        // stops, on protected text or a No answer, the length is unchanged and the
                        // shift below is zero.
                        HandleCopy();
                        HandleDelete();
                        // A cut from the Edit menu with the mouse has no KeyUp, so the links
                        // after the cut move here; the length is taken again so the KeyUp pass
                        // of Ctrl+X or Shift+Delete does not move them twice.
                        UpdateLinkPositions(this.SelectionStart, this.Text.Length - length);
                        m_Length = this.Text.Length;
                }

                private void HandlePaste()
                {
                        // 16DEC05 added check for violating protected text area
                        if (InProtectedArea())
                        {
                                this.StatusBarMessage(Program.Text.YouMayNotEditProtectedText);
                                Console.Beep();
                                return;
                        }

                        // 18JAN06 added check for pasting enclosing or overlapping an attachment
                        if (SelectedTextOverlapsAttachments() || SelectedTextOverlapsHyperlinks())
                        {
                                // The paste is refused with only a beep when the selection shares
                                // any character with an attachment or hyperlink. It is also
                                // refused when an empty selection has the caret strictly inside a
                                // link. A caret at a link's first position or just past its end
                                // may paste.
                                Console.Beep();
                                return;
                        }

                        // Both values are taken before the text changes. The paste point places
                        // the copied links, and the old length gives the shift for the links after
                        // them.
                        int pasteLocation = this.SelectionStart;
                        int length = this.Text.Length;

                        // Only text is read. GetText returns an empty string when the clipboard
                        // holds no text, and the paste then simply removes the selection.
                        string pasteText = Clipboard.GetText();
                        this.SelectedText = pasteText;  // Select the text to be replaced, then paste

                        Debug.Print("HandlePaste: m_SelectionStart={0} SelectionStart={1}", m_SelectionStart, SelectionStart);
                        foreach (Attachment copied in m_AttachmentsClipboard)
                        {
                                // Each paste adds its own clones, so a second paste leaves the
                                // first one's links in place.
                                Attachment attachment = Helper<Attachment>.Clone(copied);
                                // A link kept at 5 and pasted at 40 lands at 45.
                                attachment.Start += pasteLocation;
                                // The shift below would otherwise move these links again by
                                // the pasted length.
                                attachment.JustPasted = true;   // prevent from UpdateLinkPositions
                                this.Attachments.Add(attachment);
                                Debug.Print("HandlePaste: Filename={0}  Start={1}", attachment.FieldName, attachment.Start);
                        }
                        foreach (Hyperlink copied in m_HyperlinksClipboard)
                        {
                                Hyperlink hyperlink = Helper<Hyperlink>.Clone(copied);
                                hyperlink.Start += pasteLocation;
                                hyperlink.JustPasted = true;  // prevent from UpdateLinkPositions
                                this.Hyperlinks.Add(hyperlink);
                                Debug.Print("HandlePaste: LinkText={0}  Start={1}", hyperlink.LinkText, hyperlink.Start);
                        }
                        // A paste from the Edit menu with the mouse has no KeyUp, so the links
                        // after the paste point move here; the length is taken again so the
                        // KeyUp pass of Ctrl+V or Shift+Insert does not move them twice.
                        UpdateLinkPositions(pasteLocation, this.Text.Length - length);
                        m_Length = this.Text.Length;
                        // The paste itself does not repaint. DoMarkLinks makes the next
                        // ManageLinkMarking, on the following key up or mouse up, paint the pasted
                        // names as links.
                        if (m_HyperlinksClipboard.Count > 0 || m_AttachmentsClipboard.Count > 0)
                                m_MarkLinkState = MarkLinkState.DoMarkLinks;
                }

// 12MAR09 these are complicated routes. There are two ways into HandleDelete:
// First, the user may selected text containing part or all of an attachment, and press delete or nothing
// or hit cut to paste it in. Then the character count in SelectionLength is > 0. Second, the user may
// simply back space or forward delete by selection a zero length selection, and hitting the back space
// (or past end forward delete key).  This means that SelectionStart has to be dropped back 1 char and then
// forward delete will still work on the 0 selection length window.

                private void HandleDelete()
                {
                        Debug.Print("HandleDelete: SelectionStart={0} SelectionLength={1}, Text.Length={2}",
                                        this.SelectionStart, this.SelectionLength, this.Text.Length);

                        // A caret in protected text only shows the status message and nothing is
                        // deleted. For the keys routed here from OnKeyDown, the key press has
                        // already been suppressed.
                        if (InProtectedArea())
                        {
                                this.StatusBarMessage(Program.Text.YouMayNotEditProtectedText);
                        }
                        else
                        {
                                // A delete with no selection becomes a one-character selection at
                                // the caret, so the overlap tests and the final clearing of
                                // SelectedText act on exactly that character. For Backspace,
                                // OnKeyDown has already moved the caret back one and selected the
                                // character before it.
                                if (this.SelectionLength == 0)
                                    this.SelectionLength = 1;

                                // Touching an attachment asks for confirmation. This covers a
                                // caret from an attachment's first character up to just before its
                                // end, or a selection overlapping one. SelectOverlappedAttachments
                                // first widens the selection to the whole attachments, so they are
                                // never cut partway.
                                if (CursorIsRightBeforeOrInAttachment() || SelectedTextOverlapsAttachments())
                                {
                                                this.SelectOverlappedAttachments(); // show user what they're about to delete
                                                Console.Beep();
                                                DialogResult result = UIMessageBox.Show(Program.Text.MsgConfirmDeleteAttachments,
                                                                Program.Text.DeleteAttachments, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                if (result == DialogResult.No)
                                                {   // restore link markings if user changes mind
                                                                // MarkLinks removes the red that
                                                                // SelectOverlappedAttachments painted. It restores
                                                                // the widened selection, which is then collapsed to
                                                                // a caret at its start.
                                                                this.MarkLinks();
                                                                this.SelectionLength = 0;
                                                                return;
                                                }
                                }

                                // the cursor has either a one char selection or no selection. For no selection,
                                // it has also been backed up by one character on a back space, or left alone if
                                // it's a forward delete currently not overlapping an attachment. The user now
                                // wants to delete overlapping selection.

                                for (int i = Attachments.Count - 1; i >= 0; --i)
                                {
                                        // Walked from the end so that RemoveAt does not skip the
                                        // entry that moves into a removed slot. Only the list
                                        // entries go here; the names' characters are removed with
                                        // the selected text below.
                                        if (SelectedTextOverlapsAttachment(Attachments[i]))
                                                Attachments.RemoveAt(i);
                                }

                                // Unlike attachments, hyperlinks may be cut partway.
                                // DeleteOrUpdateHyperlinks drops links inside the range and trims
                                // the text of links the range crosses.
                                if (SelectedTextOverlapsHyperlinks())
                                {
                                                DeleteOrUpdateHyperlinks(this.SelectionStart, this.SelectionLength);
                                }

                                this.SelectedText = "";  // deletes target chars from the selected window

                                Debug.Print("  HandleDelete: Text.Length={0}", this.Text.Length);

                                // No need to check and adjust the link marker positions after a delete. Since
                                // delete cannot do more difference on its own, BUT the OnKeyUp event gets
                                // another shot at finding link positions and adjusting them.
                        }
                }

                /// <summary>
                /// Bound to the form's Select All command. The selection starts at 0 whether or not
                /// protected text is present.
                /// </summary>
                private void HandleSelectAll()
                {
                        this.SelectionStart = 0;
                        this.SelectionLength = this.Text.Length;
                }

                /// <summary>
                /// Both bounds are strict. For an attachment at 10 with length 5, carets 11 to 14
                /// are on it, and 10 and 15 are not.
                /// </summary>
                private bool CursorIsOnAttachment()
                {
                        foreach (Attachment attachment in Attachments)
                        {
                                if ((SelectionStart > (attachment.Start)) &&
                                   (SelectionStart < (attachment.Start + attachment.Length)))
                                        return true;
                        }
                        return false;
                }

                /// <summary>
                /// Inclusive at both ends: for the attachment at 10 with length 5, carets 10
                /// through 15 match. It returns the first listed match, or null when none matches.
                /// </summary>
                private Attachment GetAttachmentAtCursor()
                {
                        foreach (Attachment attachment in Attachments)
                        {
                                if ((SelectionStart >= (attachment.Start)) &&
                                   (SelectionStart <= (attachment.Start + attachment.Length)))
                                        return attachment;
                        }
                        return null;
                }

                /// <summary>
                /// With no selection, the strict caret test of CursorIsOnAttachment decides. With a
                /// selection, any attachment sharing a character with it counts.
                /// </summary>
                private bool SelectedTextOverlapsAttachments()
                {
                        if (SelectionLength == 0)
                                return this.CursorIsOnAttachment();

                        foreach (Attachment attachment in Attachments)
                        {
                                if (SelectedTextOverlapsAttachment(attachment))
                                        return true;
                        }
                        return false;
                }

                /// <summary>
                /// Same rule as SelectedTextOverlapsAttachments, using CursorIsOnHyperlink and the
                /// per-hyperlink overlap test.
                /// </summary>
                private bool SelectedTextOverlapsHyperlinks()
                {
                        if (SelectionLength == 0)
                                return this.CursorIsOnHyperlink();

                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                if (SelectedTextOverlapsHyperlink(hyperlink))
                                        return true;
                        }
                        return false;
                }

                /// <summary>
                /// Start inclusive, end exclusive. For the attachment at 10 with length 5, carets
                /// 10 to 14 match, which are the positions where a forward delete would remove one
                /// of its characters.
                /// </summary>
                private bool CursorIsRightBeforeOrInAttachment()
                {
                        foreach (Attachment attachment in Attachments)
                                if ((SelectionStart >= (attachment.Start)) &&
                                   (SelectionStart < (attachment.Start + attachment.Length)))
                                        return true;
                        return false;
                }

                /// <summary>
                /// Same range as CursorIsRightBeforeOrInAttachment, measured with LinkText.Length.
                /// </summary>
                private bool CursorIsRightBeforeOrInHyperlink()
                {
                        foreach (Hyperlink hyperlink in Hyperlinks)
                                if ((SelectionStart >= (hyperlink.Start)) &&
                                   (SelectionStart < (hyperlink.Start + hyperlink.LinkText.Length)))
                                        return true;
                        return false;
                }

                /// <summary>
                /// Start exclusive, end inclusive. For the attachment at 10 with length 5, carets
                /// 11 to 15 match, which are the positions where a Backspace would remove one of
                /// its characters.
                /// </summary>
                private bool CursorIsRightAfterOrInAttachment()
                {
                        foreach (Attachment attachment in Attachments)
                                if ((SelectionStart > (attachment.Start)) &&
                                   (SelectionStart <= (attachment.Start + attachment.Length)))
                                        return true;
                        return false;
                }

                /// <summary>
                /// Same range as CursorIsRightAfterOrInAttachment, for hyperlinks.
                /// </summary>
                private bool CursorIsRightAfterOrInHyperlink()
                {
                        foreach (Hyperlink hyperlink in Hyperlinks)
                                if ((SelectionStart > (hyperlink.Start)) &&
                                   (SelectionStart <= (hyperlink.Start + hyperlink.Length)))
                                        return true;
                        return false;
                }

                /// <summary>
                /// Strict at both bounds, like CursorIsOnAttachment: a caret at the link's first
                /// position or just past its end is not on it.
                /// </summary>
                private bool CursorIsOnHyperlink()
                {
                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                if ((SelectionStart > (hyperlink.Start)) &&
                                   (SelectionStart < (hyperlink.Start + hyperlink.Length)))
                                        return true;
                        }
                        return false;
                }


                /// <summary>
                /// selEnd is the position after the selection. The test has three cases: the
                /// attachment's Start lies inside the selection, its End lies after the selection
                /// start and no later than selEnd, or the selection lies between Start and End. An
                /// empty selection can only match through the third case, so a caret anywhere from
                /// Start through End returns true.
                /// </summary>
                private bool SelectedTextOverlapsAttachment(Attachment attachment)
                {
                        int selEnd = SelectionStart + SelectionLength;
                        if (SelectionStart <= attachment.Start && attachment.Start < selEnd)
                                return true;
                        else if (SelectionStart < attachment.End && attachment.End <= selEnd)
                                return true;
                        else if (SelectionStart >= attachment.Start && selEnd <= attachment.End)
                                return true;
                        return false;
                }

                /// <summary>
                /// Same three cases as SelectedTextOverlapsAttachment, against the hyperlink's
                /// Start and End.
                /// </summary>
                private bool SelectedTextOverlapsHyperlink(Hyperlink hyperlink)
                {
                        int selEnd = SelectionStart + SelectionLength;
                        if (SelectionStart <= hyperlink.Start && hyperlink.Start < selEnd)
                                return true;
                        else if (SelectionStart < hyperlink.End && hyperlink.End <= selEnd)
                                return true;
                        else if (SelectionStart >= hyperlink.Start && selEnd <= hyperlink.End)
                                return true;
                        return false;
                }

                /// <summary>
                /// Containment rather than overlap: true only when the link from Start to End lies
                /// wholly within the selection. HandleCopy uses this so partial links are not
                /// copied.
                /// </summary>
                private bool SelectedTextIncludesHyperlink(Hyperlink hyperlink)
                {
                        int selEnd = SelectionStart + SelectionLength;
                        if (SelectionStart <= hyperlink.Start && hyperlink.End <= selEnd)
                                return true;
                        return false;
                }


                /// <summary>
                /// Widens the selection to whole attachments and colors it red. If the selection
                /// was what the clipboard held, it is copied again, so the clipboard holds the new
                /// text and its attachments.
                /// </summary>
                private void SelectOverlappedAttachments()
                {
                        // Taken before the selection changes. A plain text match is enough, so
                        // identical text placed on the clipboard from anywhere else also counts.
                        bool selectionIsTheClipboard = SelectedText == Clipboard.GetText();

                        int newSelStart = this.SelectionStart;                                                          // default new bounds
                        int newSelEnd = this.SelectionStart + this.SelectionLength;                     // default new bounds

                        // loop through the attachments and adjust new bounds to cover them
                        foreach (Attachment attachment in Attachments)
                        {
                                if (SelectedTextOverlapsAttachment(attachment))
                                {
                                        if (attachment.Start < newSelStart)
                                                newSelStart = attachment.Start; // new bound
                                        if (attachment.End > newSelEnd)
                                                newSelEnd = attachment.End;     // new bound
                                }
                        }

                        // the start of next user selected text always becomes the insert point
                        this.SelectionStart = newSelStart;
                        // The length runs from the lowest Start to the highest End plus one, so
                        // one character beyond newSelEnd is included. HandleDelete then deletes
                        // that character too.
                        this.SelectionLength = newSelEnd - newSelStart + 1;

                        // Red marks what is about to go. MarkLinks on a No answer, or the repaint
                        // after the delete, replaces it.
                        this.SelectionColor = Color.Red;
                        if (selectionIsTheClipboard)
                                HandleCopy();
                }

                /// <summary>
                /// Records the starting length and caret on the first KeyDown of a run, then routes
                /// editing keys to the handlers that keep the links consistent. For Ctrl+C, Ctrl+X
                /// and Ctrl+V this method only suppresses the key press.
                /// </summary>
                protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
                {
                        m_ConsecutiveKeyDowns++;
                        m_ConsecutiveKeyUps = 0;
                        if (m_ConsecutiveKeyDowns == 1)
                        {
                                // This is the baseline OnKeyUp compares against. HandleCut and
                                // HandlePaste reset m_Length after shifting the links themselves.
                                m_Length = this.Text.Length;
                                m_SelectionStart = this.SelectionStart;
                        }
                        base.OnKeyDown(e);
                        // Any key down in this box means the next KeyUp is not the tail of the key
                        // that brought focus here.
                        m_JustGotFocus = false;
                        this.StatusBarMessage("");
                        Debug.Print("KEYDOWN KeyCode='{0}'  KeyValue='{1}'   KeyData='{2}'", e.KeyCode.ToString(),
                                                e.KeyValue.ToString(), e.KeyData.ToString());
                        // The switch keys on the string form of KeyData, which is the key name
                        // followed by its modifiers. Each case therefore matches one exact
                        // combination; Delete with Control held, for instance, matches none of
                        // them.
                        switch (e.KeyData.ToString())
                        {
                                case "C, Control":
                                case "X, Control":
                                case "V, Control":
                                        e.SuppressKeyPress = true;
                                        break;
                                // Shift+Delete is handled as a cut.
                                case "Delete, Shift":
                                        e.SuppressKeyPress = true;                                      
                                        HandleCut();
                                        break;
                                case "Delete":
                                        e.SuppressKeyPress = true;                                      // because of the Attach Document button
                                        HandleDelete();                       
                                        break;
        
                                // At position 0 the method returns before suppressing the key, so
                                // the base control handles it. Otherwise Backspace with no
                                // selection becomes a one-character selection of the character
                                // before the caret. HandleDelete then removes it the same way as a
                                // forward delete.
                                case "Back":

                                Debug.Print("OnKeyDown: {0}", e.KeyData );   // 12MAR09 for issue of backing up 2 chars at a certain position

                                if (this.SelectionStart == 0)
                                        return;                                                 // 17DEC08 consider nothing to back up
                                                e.SuppressKeyPress = true;                              // because of the Attach Document button
                                                if (this.SelectionLength == 0)
                                                {
                                                        this.SelectionStart = this.SelectionStart - 1;
                                                        this.SelectionLength = 1;
                                                }
                                                HandleDelete();
                                                break;
                                // Shift+Insert is handled as a paste.
                                case "Insert, Shift":

                                Debug.Print("OnKeyDown: {0}", e.KeyData );   // 12mar09 for issue of text w/o attach over an Attaching

                                e.SuppressKeyPress = true;              // because of the Attach Document button
                                                HandlePaste();
                                                break;
                                // Enter in protected text only sets Handled here. Any character it
                                // would type is blanked by OnKeyPress, which clears every key
                                // character while the caret is in protected text.
                                case "Enter":
                                case "Return":
                                                if (this.InProtectedArea())
                                                {
                                                      // the user is trying to move to the next field by hitting Enter, so
                                                      // don't let a cr and/or lf change the protected text
                                                      e.Handled = true;
                                                }
                                                break;
                        }
                }

                /// <summary>
                /// The first KeyUp of a run turns the length change since the first KeyDown into a
                /// shift of the links. CheckLinkMarkers then re-finds any link that still drifted,
                /// and the typing style is reset when the caret is off every link. Menus and
                /// marking state are refreshed last.
                /// </summary>
                protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
                {
                        m_ConsecutiveKeyDowns = 0;
                        m_ConsecutiveKeyUps++;
                        Debug.Print("OnKeyUp KeyCode={0}  KeyValue={1}   KeyData={2}   Modifiers={3}",
                                                e.KeyCode, e.KeyValue, e.KeyData, e.Modifiers);
                        Debug.Print(" OnKeyUp: SelectionStart={0} Text.Length={1}", this.SelectionStart, this.Text.Length);

                        base.OnKeyUp(e);

                        if (m_JustGotFocus)
                        {
                                Debug.Print("OnKeyUp: JustGotFocus");
                                m_JustGotFocus = false;
                                // A Tab that brought focus here puts the caret at the end of the
                                // text.
                                if (e.KeyCode == Keys.Tab)
                                        this.SelectionStart = this.Text.Length;
                        }
                        else
                        {

                            // 03MAR09 Update link positions on first OnKeyUp event by comparing with previous
                            // keydown setting.  Doesn't work right for Backspace and frwd delete chars that cross
                            // the 1 char boundary of an attachment or hyperlink.

                            if (m_ConsecutiveKeyUps == 1)
                            {
                                // Growth shifts links from the caret captured at KeyDown.
                                // Shrinkage shifts links from one past it, so a link starting
                                // exactly at that caret is not moved back. Typing three characters
                                // at 10 moves a link at 20 to 23; a forward delete at 10 moves it
                                // to 19.
                                if (m_Length < this.Text.Length)
                                    UpdateLinkPositions(m_SelectionStart, this.Text.Length - m_Length);
                                else if (m_Length > this.Text.Length)
                                    UpdateLinkPositions(m_SelectionStart + 1, this.Text.Length - m_Length);
                            }
   
                                // 12MAR09 Afterwards, do a character per character check of link positions
                            // to realign out of synch problems

                                CheckLinkMarkers();

                                // With the caret off every link and no selection, setting the
                                // selection style sets the style for new typing. Text typed right
                                // after a link therefore comes out plain, not green or blue.
                                if (!CursorIsOnAttachment() && !CursorIsOnHyperlink())
                                {
                                        this.SelectionColor = SystemColors.WindowText;
                                        this.SelectionFont = new Font(this.SelectionFont, FontStyle.Regular);
                                }

                                // Menu items and the status bar follow the caret's new position
                                // after each key.
                                SetEditTextMenuAndStatus();
                                Debug.Print("  OnKeyUp: SelectionStart={0} Text.Length={1}", this.SelectionStart, this.Text.Length);
                                ManageLinkMarking();
                        }
                }


                /// <summary>
                /// The base handler runs first. The character is then blanked, by setting KeyChar
                /// to zero, when the caret is in protected text or an attachment is under the caret
                /// or selection.
                /// </summary>
                protected override void OnKeyPress(KeyPressEventArgs e)
                {
                        Debug.Print("OnKeyPress: KeyChar={0} SelectionStart={1} Text.Length={2}", e.KeyChar.ToString(),
                                this.SelectionStart, this.Text.Length);
                        base.OnKeyPress(e);
                        if (this.InProtectedArea())
                        {
                                e.KeyChar = '\0';
                                Console.Beep();
                                this.StatusBarMessage(Program.Text.YouMayNotEditProtectedText);
                        }
                        else
                        {
                                if (CursorIsOnAttachment() || SelectedTextOverlapsAttachments())
                                {
                                        e.KeyChar = '\0';
                                        Console.Beep();
                                        Debug.Print("OnKeyPress: Beep");
                                }

                                // A character typed strictly inside a hyperlink is also written
                                // into LinkText, so the stored text keeps matching the box; the
                                // following links move at KeyUp. A caret at the link's first
                                // position is not inside by this test, so a character typed there
                                // lands before the link and shifts it by one.
                                if (CursorIsOnHyperlink())
                                        InsertCharInHyperlink(e.KeyChar.ToString());

                                Debug.Print("OnKeyPress");
                                Debug.Print(" OnKeyPress: SelectionStart={0} Text.Length={1}", this.SelectionStart, this.Text.Length);
                        }
                }

                protected override void OnDoubleClick(System.EventArgs e)
                {
                        // 13DEC05 added to left justify double-selected word

                        this.SelectionStart = m_PreviousStart2;  /* One of the two clicks has moved 1 char past the word, so the */
                        this.SelectionLength = 0;                /* first click's value is in m_PreviousStart2, set in OnMouseUp */
                        // Mono raises DoubleClick before the second click's mouse up: the first
                        // click's value is still in m_PreviousStart1 there.
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                                this.SelectionStart = m_PreviousStart1;
                        Debug.Print("OnDoubleClick: SelectionStart={0} SelectionLength={1}", this.SelectionStart, this.SelectionLength);

                        // Hyperlinks are tested first. A caret on neither a hyperlink nor an
                        // attachment does nothing beyond the caret reset above.
                        if (this.CursorIsOnHyperlink())
                        {
                                ExManager.AddEvent("DoubleClick Hyperlink");
                                Process p = new Process();                      // 30mar09 - fenrerix.exe was open + the new ie6 window
                                p.StartInfo.FileName = "iexplore";      // in release mode, but fixed it by using process instead of Eval()
                                if (Environment.OSVersion.Platform == PlatformID.Unix)
                                        p.StartInfo.FileName = "xdg-open";      // the desktop's browser: there is no iexplore
                                // Quotes inside the URL become %22 before the whole URL is wrapped
                                // in quotes, so it reaches the browser as one argument. A null Url
                                // passes an empty quoted argument.
                                string url = this.CurrentHyperlink().Url ?? "";
                                p.StartInfo.Arguments = "\"" + url.Replace("\"", "%22") + "\"";
                                p.Start();
                        }
                        else if (this.CursorIsOnAttachment())
                        {
                                // CurrentAttachment uses the same strict test as
                                // CursorIsOnAttachment, so it returns the attachment found just
                                // above.
                                Program.GetProblemReportForm(this).HandleDisplayAttachment(this.CurrentAttachment());
                        }
                }

                /// <summary>
                /// Rebinds the owning form's menu delegates to this control on every entry, so the
                /// form's edit and link commands act on the memo entered last. OnLeave disables the
                /// items but does not unbind the delegates.
                /// </summary>
                protected override void OnEnter(System.EventArgs e)
                {
                        base.OnEnter(e);
                        this.m_JustGotFocus = true;
                        Debug.Print("Memo Control Enter");
                        // The delegates go to the problem report form that holds this control.
                        ProblemReportForm prForm = Program.GetProblemReportForm(this);
                        prForm.AttachDocument_Click = new AttachDocumentDelegate(this.AttachDocument_Click);
                        prForm.InsertHyperlink_Click = new InsertHyperlinkDelegate(this.InsertHyperlink_Click);
                        prForm.EditHyperlink_Click = new EditHyperlinkDelegate(this.EditHyperlink_Click);
                        prForm.EditCopy_Click = new EditCopyDelegate(this.HandleCopy);
                        prForm.EditCut_Click = new EditCutDelegate(this.HandleCut);
                        prForm.EditPaste_Click = new EditPasteDelegate(this.HandlePaste);
                        prForm.EditSelectAll_Click = new EditSelectAllDelegate(this.HandleSelectAll);
                        prForm.SaveAttachmentAs_Click = new SaveAttachmentAsDelegate(this.SaveAttachmentAs_Click);
                        this.SetMenuEnabledProperty("Copy", true);
                        this.SetMenuEnabledProperty("Select All", true);
                        // Attach Document and Insert Hyperlink are enabled only for an editable
                        // memo. SetEditTextMenuAndStatus narrows them by caret position on the
                        // next mouse up or key up.
                        if (!this.ReadOnly)
                        {
                                this.SetMenuEnabledProperty("Attach Document", true);
                                this.SetMenuEnabledProperty("Insert Hyperlink", true);
                        }
                }

                /// <summary>
                /// Hides the protected panel and disables the edit and link items. Save Attachment
                /// As is not changed here.
                /// </summary>
                protected override void OnLeave(System.EventArgs e)
                {
                        base.OnLeave(e);
                        this.ShowProtectedStatusPanel(false);
                        this.SetMenuEnabledProperty("Attach Document", false);
                        this.SetMenuEnabledProperty("Insert Hyperlink", false);
                        this.SetMenuEnabledProperty("Edit Hyperlink", false);
                        this.SetMenuEnabledProperty("Copy", false);
                        this.SetMenuEnabledProperty("Cut", false);
                        this.SetMenuEnabledProperty("Paste", false);
                        this.SetMenuEnabledProperty("Select All", false);
                }

                /// <summary>
                /// The last two caret positions are shifted before the base handler runs, so
                /// OnDoubleClick can find where the first click of a pair left the caret. Menus and
                /// link marking are then refreshed as in OnKeyUp, but no links are moved.
                /// </summary>
                protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
                {
                        this.m_PreviousStart2 = this.m_PreviousStart1;
                        this.m_PreviousStart1 = this.SelectionStart;
                        Debug.Print("OnMouseUp: SelectionStart={0} SelectionLength={1}", this.SelectionStart, this.SelectionLength);

                        base.OnMouseUp(mevent);
                        SetEditTextMenuAndStatus();
                        ManageLinkMarking();
                }

                /// <summary>
                /// Recomputes the menu from the caret and selection. Protected text or a read-only
                /// box disables every editing item. Otherwise, an overlapped attachment disables
                /// Paste and the link items, and an overlapped hyperlink leaves only Edit Hyperlink
                /// among them. Plain text enables them, with Paste enabled only when the clipboard
                /// holds text. The status bar then shows the URL of the hyperlink under the caret,
                /// or nothing.
                /// </summary>
                private void SetEditTextMenuAndStatus()
                {
                        // Save Attachment As is updated only when nothing is selected; with text
                        // selected it keeps its previous state.
                        if (this.SelectedText.Length == 0)
                                SetMenuEnabledProperty("Save Attachment As", SelectedTextOverlapsAttachments());

                        if (InProtectedArea() || this.InViewMode())
                        {
                                this.SetMenuEnabledProperty("Cut", false);
                                this.SetMenuEnabledProperty("Paste", false);
                                this.SetMenuEnabledProperty("Attach Document", false);
                                this.SetMenuEnabledProperty("Insert Hyperlink", false);
                                this.SetMenuEnabledProperty("Edit Hyperlink", false);
                        }
                        else
                        {
                                this.SetMenuEnabledProperty("Cut", true);
                                if (SelectedTextOverlapsAttachments())
                                {
                                        this.SetMenuEnabledProperty("Paste", false);
                                        this.SetMenuEnabledProperty("Attach Document", false);
                                        this.SetMenuEnabledProperty("Insert Hyperlink", false);
                                        this.SetMenuEnabledProperty("Edit Hyperlink", false);
                                }
                                else if (SelectedTextOverlapsHyperlinks())
                                {
                                        this.SetMenuEnabledProperty("Paste", false);
                                        this.SetMenuEnabledProperty("Attach Document", false);
                                        this.SetMenuEnabledProperty("Insert Hyperlink", false);
                                        this.SetMenuEnabledProperty("Edit Hyperlink", true);
                                }
                                else
                                {
                                        this.SetMenuEnabledProperty("Paste", Clipboard.ContainsText());
                                        this.SetMenuEnabledProperty("Attach Document", true);
                                        this.SetMenuEnabledProperty("Insert Hyperlink", true);
                                        this.SetMenuEnabledProperty("Edit Hyperlink", false);
                                }
                        }

                        StatusBarMessage(this.CurrentUrl());

                        // For an editable box, the protected panel follows the caret. Attach
                        // Document and Insert Hyperlink are set again from the same overlap tests,
                        // giving the same result as the branch above.
                        if (!this.InViewMode())
                        {

                                this.ShowProtectedStatusPanel(InProtectedArea());
                                if (!InProtectedArea())
                                {
                                        if (SelectedTextOverlapsAttachments() || SelectedTextOverlapsHyperlinks())
                                        {
                                                this.SetMenuEnabledProperty("Attach Document", false);
                                                this.SetMenuEnabledProperty("Insert Hyperlink", false);
                                        }
                                        else
                                        {
                                                this.SetMenuEnabledProperty("Attach Document", true);
                                                this.SetMenuEnabledProperty("Insert Hyperlink", true);
                                        }
                                }
                        }
                }

                protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
                {
                        base.OnMouseDown(e);
                        this.Focus();   // 15DEC05 ensures click in the text body gets focus away from the Notes box
                }

                /// <summary>
                /// Works like InsertAttachment. The dialog's link text and a space replace the
                /// selection at the caret, and links from one past the caret move by the link's
                /// Length plus one. The using block disposes the dialog, and a result other than OK
                /// changes nothing.
                /// </summary>
                private void InsertHyperlink_Click()
                {
                        if (this.InProtectedArea())
                        {
                                Console.Beep();
                                UIMessageBox.Show(Program.Text.MsgCantInsertHyperlinkInProtectedArea, Program.Text.InsertHyperLink,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                        }

                        using (frmInsertHyperlink frm = new frmInsertHyperlink())
                        {
                                frm.Text = Program.Text.InsertHyperLink;
                                DialogResult result = frm.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                        Hyperlink link = new Hyperlink();
                                        link.Url = frm.WebAddress;
                                        link.LinkText = frm.LinkText;
                                        // Start is taken before the text goes in, while the caret
                                        // still marks the insertion point.
                                        link.Start = this.SelectionStart;
                                        link.FieldName = this.Name;
                                        this.Hyperlinks.Add(link);
                                        this.SelectedText = link.LinkText + " ";
                                        this.MarkHyperlink(link);
                                        this.UpdateLinkPositions(this.SelectionStart + 1, link.Length + 1);
                                        this.CheckLinkMarkers();
                                        this.SelectionLength = 0;
                                        this.SelectionStart = this.SelectionStart + link.Length + 1;
                                }
                        }
                }

                /// <summary>
                /// Rewrites the hyperlink under the caret with the dialog's text and address,
                /// replacing its characters in the box. Following links shift by the change in
                /// length, so new text three characters longer moves a link after it by 3. Any
                /// exception, including the NullReferenceException when no hyperlink is under the
                /// caret, is caught and ignored.
                /// </summary>
                private void EditHyperlink_Click()
                {
                        using (frmInsertHyperlink frm = new frmInsertHyperlink())
                        {
                                Hyperlink link = this.CurrentHyperlink();
                                try
                                {
                                    frm.Text = Program.Text.EditHyperlink;
                                    frm.WebAddress = link.Url;
                                    frm.LinkText = link.LinkText;
                                    DialogResult result = frm.ShowDialog();
                                    if (result == DialogResult.OK)
                                    {
                                            this.SelectionStart = link.Start;
                                            this.SelectionLength = link.Length;
                                            // The difference is taken before LinkText is
                                            // overwritten.
                                            int difference = frm.LinkText.Length - link.LinkText.Length;
                                            link.LinkText = frm.LinkText;
                                            link.Url = frm.WebAddress;
                                            this.SelectedText = link.LinkText;
                                            this.UpdateLinkPositions(link.Start + 1, difference);
                                    }
                                }
                                catch
                                {
                                }
                        }
                }

                /// <summary>
                /// This helper and the two after it forward to the form that
                /// Program.GetProblemReportForm returns for this control.
                /// </summary>
                private void StatusBarMessage(string message)
                {
                        Program.GetProblemReportForm(this).StatusBarMessage(message);
                }

                private void ShowProtectedStatusPanel(bool visible)
                {
                        Program.GetProblemReportForm(this).ShowProtectedStatusPanel(visible);
                }

                private void SetMenuEnabledProperty(string key, bool enabled)
                {
                        Program.GetProblemReportForm(this).SetMenuEnabledProperty(key, enabled);
                }

                /// <summary>
                /// Returns the first hyperlink with the caret strictly inside it, or null. A caret
                /// at a link's first position or just past its end does not count.
                /// </summary>
                private Hyperlink CurrentHyperlink()
                {
                        foreach (Hyperlink hyperlink in Hyperlinks)
                        {
                                if ((this.SelectionStart > (hyperlink.Start)) &&
                                   (this.SelectionStart < (hyperlink.Start + hyperlink.Length)))
                                        return hyperlink;
                        }
                        return null;
                }

                private Attachment CurrentAttachment()
                {
                        foreach (Attachment attachment in Attachments)
                        {
                                if ((this.SelectionStart > (attachment.Start)) &&
                                   (this.SelectionStart < (attachment.Start + attachment.Length)))
                                        return attachment;
                        }
                        return null;
                }
                /// <summary>
                /// Empty when the caret is on no hyperlink. The status bar shows this value.
                /// </summary>
                private string CurrentUrl()
                {
                        if (this.CurrentHyperlink() == null)
                                return "";
                        return this.CurrentHyperlink().Url;
                }

                /// <summary>
                /// Inserts at the caret's offset from the link start: with LinkText "abcd" at 10
                /// and the caret at 12, typing x gives "abxcd". It needs a hyperlink under the
                /// caret, which OnKeyPress checks before calling.
                /// </summary>
                private void InsertCharInHyperlink(string ch)
                {
                        Hyperlink link = this.CurrentHyperlink();
                        int curPos = this.SelectionStart - link.Start;
                        string before = link.LinkText.Substring(0, curPos);
                        string after = link.LinkText.Substring(curPos);
                        link.LinkText = before + ch + after;
                }

                /// <summary>
                /// Removes the character at the caret's offset from LinkText, or removes the whole
                /// link when it has only one character. For "abcd" at 10 with the caret at 11, the
                /// result is "acd".
                /// </summary>
                private void DeleteCharInHyperlink()
                {
                        Hyperlink link = this.CurrentHyperlink();
                        if (link.LinkText.Length > 1)
                        {
                                int curPos = this.SelectionStart - link.Start;
                                string before = link.LinkText.Substring(0, curPos);
                                string after = "";
                                // At the last character's offset, after stays empty, so only the
                                // head of the text is kept.
                                if (curPos < link.Length - 1)
                                        after = link.LinkText.Substring(curPos + 1);
                                link.LinkText = before + after;
                        }
                        else
                        {
                            this.Hyperlinks.Remove(link);
                        }
                }

                /// <summary>
                /// Applies the deletion of the range from start to start plus length to each
                /// hyperlink. A link wholly inside the range is removed, and one wholly outside is
                /// left alone. A link cut at its head keeps its tail and moves to start, and one
                /// cut at its tail keeps its head. Links after the range keep their Start here;
                /// OnKeyUp or HandleCut shifts them. The list is walked backward so removals skip
                /// nothing.
                /// </summary>
                private void DeleteOrUpdateHyperlinks(int start, int length)
                {
                        Debug.Print("DeleteOrUpdateHyperlinks: start={0} length={1}  Text.Length={2}", start, length, this.Text.Length);
                        int linkCount = Hyperlinks.Count;
                        int end = start + length;
                        for (int i = linkCount - 1; i >= 0; --i)
                        {
                                // The examples below use a six-character link "abcdef" at 10.
                                // Deleting from 13 past its end takes the tail branch and trims it
                                // to "abc".
                                Hyperlink hyperlink = Hyperlinks[i];
                                if (hyperlink.Start >= start && hyperlink.End <= end)
                                {
                                        Hyperlinks.RemoveAt(i);
                                        Debug.Print("DeleteOrUpdateHyperlinks: Removed " + hyperlink.LinkText);
                                }
                                else if (start >= hyperlink.End || hyperlink.Start >= end)
                                {
                                }
                                else if (hyperlink.Start >= start && end < hyperlink.End)
                                {
                                        // Head cut: deleting 8 up to 12 keeps Substring(2),
                                        // "cdef", and moves the link's Start to 8, where the
                                        // deletion began.
                                        hyperlink.LinkText = hyperlink.LinkText.Substring(end - hyperlink.Start);
                                        hyperlink.Start = start;
                                }
                                else if (hyperlink.Start < start && hyperlink.End <= end)
                                        hyperlink.LinkText = hyperlink.LinkText.Substring(0, start - hyperlink.Start);
                                else
                                {
                                        // This branch covers a range strictly inside the link and
                                        // removes the whole range, one character for the
                                        // single-character delete.
                                        string before = hyperlink.LinkText.Substring(0, start - hyperlink.Start);
                                        // Deleting 12 up to 14 inside the link keeps "ab" and
                                        // "ef", giving "abef" with Start unchanged.
                                        string after = hyperlink.LinkText.Substring(end - hyperlink.Start);
                                        hyperlink.LinkText = before + after;
                                }
                                Debug.Print("DeleteOrUpdateHyperlinks: LinkText={0} start={1}", hyperlink.LinkText, hyperlink.Start);
                        }
                }

                /// <summary>
                /// Runs after every key up and mouse up. For example, a drag selection moves
                /// Default to LinkIsSelected. A later click that leaves no selection moves it to
                /// DoMarkLinks, and the next key up or mouse up repaints all links and returns to
                /// Default.
                /// </summary>
                private void ManageLinkMarking()
                {
                        switch (m_MarkLinkState)
                        {
                                case MarkLinkState.LinkIsSelected:
                                        if (this.SelectionLength == 0)
                                                m_MarkLinkState = MarkLinkState.DoMarkLinks;
                                        break;
                                case MarkLinkState.DoMarkLinks:
                                        MarkLinks();
                                        m_MarkLinkState = MarkLinkState.Default;
                                        break;
                                default:
                                        if (this.SelectionLength > 0)
                                                m_MarkLinkState = MarkLinkState.LinkIsSelected;
                                        break;
                        }

                        // Overrides the switch's result: any non-empty selection touching a link
                        // stays in LinkIsSelected, even right after DoMarkLinks repainted.
                        if (this.SelectionLength > 0 && (this.SelectedTextOverlapsAttachments() || this.SelectedTextOverlapsHyperlinks()))
                                m_MarkLinkState = MarkLinkState.LinkIsSelected;
                }
        }
}
