/*
 * Selection modes for a path picker: one file, several files, or a folder.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum PathSelectorType
    {
        File,
        MultipleFiles,
        Folder
    }
}
