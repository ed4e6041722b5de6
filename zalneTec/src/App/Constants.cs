namespace zalneTec.Piping
{
    public static class Constants
    {
        /// <summary>
        /// Services a relief valve is chosen for, matching the gas, liquid and steam certifications.
        /// </summary>
        public static readonly string[] PRV_Service = { "Gas", "Liquid", "Steam" };
    }
}
