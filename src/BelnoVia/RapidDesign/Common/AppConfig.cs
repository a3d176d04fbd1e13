namespace BelnoVia.RapidDesign.Common
{
    /// <summary>
    /// Profile read from a licence document by ConfigLoader.ReadConfiguration.
    /// </summary>
    internal sealed class AppConfig
    {
        public string JoBCode { get; set; }
        public string JobName { get; set; }
        public ServerMode CodeType { get; set; }
        public StringPair DBInfo { get; set; }
        public int DelayedMillisecondTime { get; set; } = 1000;
    }

    /// <summary>
    /// Two strings kept together.
    /// </summary>
    internal sealed class StringPair
    {
        private string first;
        private string second;

        public void SetFirst(string value)
        {
            first = value;
        }

        public void SetSecond(string value)
        {
            second = value;
        }
    }

    /// <summary>
    /// Mode of a profile, stored in the document as its number.
    /// </summary>
    internal enum ServerMode
    {
    }
}
