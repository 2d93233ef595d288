/*
 * Pairs a title and subtitle with one PerfCutterOptions value; holds no logic.
 */
namespace PrinterPreferences
{
    public class PerfCutterOptionItem
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public PerfCutterOptions PerfCutterOption { get; set; }
    }
}
