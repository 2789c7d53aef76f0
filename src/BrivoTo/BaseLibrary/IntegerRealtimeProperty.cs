/*
 * A realtime property holding an int, announcing changes through the base class's PropertyChanged
 * event.
 */
namespace BrivoTo.BaseLibrary
{
    #region Different Value Types

    public class IntegerRealtimeProperty : RealtimePropertyBase
    {
        string name;
        private int _IntValue;
        public int Value
        {
            get
            {
                return _IntValue;
            }
            set
            {
                if(_IntValue != value)
                    _IntValue = value;
                // Both notifications are raised on every set, even when the value is unchanged;
                // FormattedValue is named too because the base class derives it from
                // RealtimeValue.
                this.RaisePropertyChanged("RealtimeValue");
                this.RaisePropertyChanged("FormattedValue");
            }
        }

        public override object RealtimeValue
        {
            get
            {
                return Value;
            }
        }

        public IntegerRealtimeProperty(string name)
            :base(name)
        {
        }
    }
    #endregion
}
