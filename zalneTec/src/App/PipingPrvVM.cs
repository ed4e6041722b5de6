/*
 * Holds a name, passed to the base constructor, and six certification flags that
 * ReliefDeviceImportVM copies from the selected valve.
 */
using zalneTec.Properties;

namespace zalneTec.App
{
    public class PipingPrvVM: ViewModelBase
    {
        public PipingPrvVM(string name) : base(name)
        {

        }
        public bool Certg { get; set; }
        public bool Certl { get; set; }
        public bool Certs { get; set; }
        public bool Cert1 { get; set; }
        public bool Cert4 { get; set; }
        public bool Cert8 { get; set; }
    }
}
