/*
 * Base class for analysers fed raw PCM bytes. SendData forwards a chunk to the subclass's
 * recieveData only between Start and Stop, and chunks sent outside that window are dropped.
 * Subclasses expose results through GetProperties and report state via Status, whose changes are
 * raised on PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BrivoTo.BaseLibrary
{
    /// <summary>
    /// Base-Class for all Analysers.
    /// 
    /// </summary>
    public abstract class RealTimeAnalyserBase: INotifyPropertyChanged
    {
        private string _Status;
        /// <summary>
        /// Protected so that subclasses can read it; the shown setters are Start and Stop.
        /// </summary>
        protected bool isStarted;
        public event PropertyChangedEventHandler PropertyChanged;
        public abstract List<RealtimePropertyBase> GetProperties();
        protected abstract void recieveData(byte[] pcmData);
        public int SampleRate { get; private set; }
        public int BitsPerSample { get; private set; }

        public RealTimeAnalyserBase(int sampleRate, int bitsPerSample)
        {
            SampleRate = sampleRate;
            BitsPerSample = bitsPerSample;
        }

        public virtual string Status
        {
            get
            {
                return _Status;
            }
            protected set
            {
                // Raises the Status notification only when the value actually changes.
                if (this._Status != value)
                {
                    this._Status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }
        public void SendData(byte[] bytes)
        {
            if (isStarted)
                recieveData(bytes);
        }
        public virtual void Start()
        {
            isStarted = true;
        }

        public virtual void Stop()
        {
            isStarted = false;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Handlers run synchronously on the thread that changed the value.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
