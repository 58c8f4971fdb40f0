/*
 * Declares a delegate that takes one path string and returns nothing.
 */
namespace uFileBrowser
{
    public delegate void FileBrowserCallback(string path);
}
