/*
 * Two plain record classes for X10 dispatch data: EventHistory holds one device event and
 * AlertHistory one alert, with flags for whether email and Twitter notices went out.
 */
using System;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace X10Dispatch
{
    public class EventHistory
    {

        public string TransportCode = "";
        /// <summary>
        /// The X10 house and unit code, e.g. "A3"; no format check is made here.
        /// </summary>
        public string DeviceCode = ""; // ie X10 HOUSE.UNIT "A3"
        public string Command = "";
        public System.DateTime EventDateTime = DateTime.Now;
        public string AlertDesc = "";


        /// <summary>
        /// The only constructor sets all five fields, so the empty-string and DateTime.Now
        /// initializers never survive construction.
        /// </summary>
        public EventHistory(string _Transport, string _Device, string _Command, System.DateTime _EventDateTime, string _AlertDesc)
        {
            TransportCode = _Transport;
            DeviceCode = _Device;
            Command = _Command;
            AlertDesc = _AlertDesc;
            EventDateTime = _EventDateTime;
        }
    }

    public class AlertHistory
    {

        public DateTime AlertTime = DateTime.Now;
        public string AlertType = "";
        public string Description = "";
        /// <summary>
        /// These flags only record what the caller reports; nothing here sends any notice.
        /// </summary>
        public bool SentEmail = false;
        public bool SentTwitter = false;


        /// <summary>
        /// Every field initializer is overwritten here, so AlertTime is the caller's time, not the
        /// moment of construction.
        /// </summary>
        public AlertHistory(DateTime _AlertTime, string _AlertType, string _Description, bool _SentEmail, bool _SentTwitter)
        {
            AlertTime = _AlertTime;
            AlertType = _AlertType;
            Description = _Description;
            SentEmail = _SentEmail;
            SentTwitter = _SentTwitter;

        }
    }
}
