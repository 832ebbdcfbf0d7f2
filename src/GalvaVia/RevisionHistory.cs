namespace GalvaVia
{
    /// <summary>
    /// Program name and version shown in the main window title
    /// </summary>
    public static class RevisionHistory
    {
        public const string RevisionHeader = "SECS Data Logger";
        public const int MajorStep = 1;
        public const int MinorStep = 0;
    }
}
