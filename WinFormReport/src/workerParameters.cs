using System.ComponentModel;

namespace WinFormReport
{
    /// <summary>What a background worker hands to the STA thread that does the real work.</summary>
    public class workerParameters
    {
        public object Sender { get; set; }
        public DoWorkEventArgs Args { get; set; }
        public UISettings UISettings { get; set; }
    }
}
