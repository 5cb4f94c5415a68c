/*
 * Holds one set of ping results with its alarm state, plus a callback type and the alarm encoding
 * used alongside them. ForResultTableClass is a plain mutable holder whose numeric fields use -1
 * to mean no value, and ResetToDefault returns an instance to the state a new one starts in.
 * AlarmStatusEnum packs three on/off flags into decimal digits.
 */
using System.ServiceProcess;
using System.Data.OleDb;
using System.Net.NetworkInformation;

namespace PingFunctional
{
    public class ForResultTableClass
    {
        /// <summary>
        /// Each numeric result starts at -1, the same value ResetToDefault writes, so -1 marks a
        /// result not yet filled in rather than a real measurement.
        /// </summary>
        private int _LastPingResponse = -1, _MaxPingResponse = -1,
            _AveragePingResponse = -1, _MinPingResponse = -1,
            _LostPackets = -1;
        private string _LastPingStatus, _Duration;
        private AlarmStatusEnum _AlarmStatus;

        #region Properties
        public int LastPingResponse
        {
            get
            {
                return this._LastPingResponse;
            }
            set
            {
                this._LastPingResponse = value;
            }
        }
        public string LastPingStatus
        {
            get
            {
                return this._LastPingStatus;
            }
            set
            {
                this._LastPingStatus = value;
            }
        }
        public int MaxPingResponse
        {
            get
            {
                return this._MaxPingResponse;
            }
            set
            {
                this._MaxPingResponse = value;
            }
        }
        public int AveragePingResponse
        {
            get
            {
                return this._AveragePingResponse;
            }
            set
            {
                this._AveragePingResponse = value;
            }
        }
        public int MinPingResponse
        {
            get
            {
                return this._MinPingResponse;
            }
            set
            {
                this._MinPingResponse = value;
            }
        }
        public int LostPackets
        {
            get
            {
                return this._LostPackets;
            }
            set
            {
                this._LostPackets = value;
            }
        }
        public string Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                this._Duration = value;
            }
        }
        public AlarmStatusEnum AlarmStatus
        {
            get
            {
                return this._AlarmStatus;
            }
            set
            {
                this._AlarmStatus = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Brings every field back to its starting state; _AlarmStatus otherwise starts as default
        /// 0, which is Off_SnOff_TrOff, so a reset object matches a freshly built one.
        /// </summary>
        public void ResetToDefault()
        {
            this._LastPingResponse = -1;
            this._LastPingStatus = null;
            this._MaxPingResponse = -1;
            this._MinPingResponse = -1;
            this._AveragePingResponse = -1;
            this._LostPackets = -1;
            this._AlarmStatus = AlarmStatusEnum.Off_SnOff_TrOff;
            this._Duration = null;
        }

        #endregion Methods
    }

    public delegate void _onPingComeBack(object sender, int numerror);
    /// <summary>
    /// Values are three decimal digits, each 0 or 1: hundreds for the first On/Off, tens for Sn,
    /// units for Tr, so On_SnOff_TrOn is 101, and sums such as 100 + 10 land on named members.
    /// </summary>
    public enum AlarmStatusEnum
    {
        Off_SnOff_TrOff = 0,
        Off_SnOff_TrOn = 1,
        Off_SnOn_TrOff = 10,
        Off_SnOn_TrOn = 11,
        On_SnOff_TrOff = 100,
        On_SnOff_TrOn = 101,
        On_SnOn_TrOff = 110,
        On_SnOn_TrOn = 111,
    }
}
