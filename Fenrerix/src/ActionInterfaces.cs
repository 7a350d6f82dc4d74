/*
 * Parameterless void delegate types for saving and attaching documents, editing or inserting
 * hyperlinks, and the cut, copy, paste and select-all clipboard actions.
 */
namespace Fenrerix
{
    public delegate void SaveAttachmentAsDelegate();

    public delegate void AttachDocumentDelegate();

    public delegate void EditHyperlinkDelegate();
    public delegate void InsertHyperlinkDelegate();


    /* added for Cut/Copy and Paste support */
    public delegate void EditPasteDelegate();
    public delegate void EditCutDelegate();
    public delegate void EditCopyDelegate();
    public delegate void EditSelectAllDelegate();
}
