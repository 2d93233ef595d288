namespace ModelConfigElements
{
    // Nullable int with a fallback default: an unset member falls back to
    // defaultValue at read time.
    internal class IntDataMember
    {
        /// <summary>
        /// An unset member reads as defaultValue; the first read stores defaultValue into value.
        /// </summary>
        private int defaultValue;
        private int? value;

        public IntDataMember(int defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public int Value
        {
            get
            {
                // After this assignment the default sticks, so a later change to defaultValue
                // would not affect an already-read member.
                value = value == null ? defaultValue : value;
                return (int)value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
