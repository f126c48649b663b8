/*
 * Holds the settings for one Dispatch X10 trigger: transport, device code and command, plus what
 * to do (chime, alert text, run command, image index and emailing, an external window and feature
 * ID, macro or standalone action). The parameterless constructor leaves the field defaults, the
 * full constructor sets all fifteen fields, and Clone copies them into a new instance.
 */
using System.Net.Sockets;
using System.IO.Ports;
using System.Drawing.Imaging;

namespace X10Dispatch
{
    public class DispatchTrigger

        //Class to hold details of a Dispatch X10 command trigger when a message is received
    {
        public string Transport;
        public string DeviceCode;
        public string Command;
        public string ChimeSound;
        /// <summary>
        /// With the parameterless constructor, Transport, DeviceCode, Command, ChimeSound and
        /// AlertMessage stay null, while the strings from RunCommand on start empty and the flags
        /// and numbers start false or zero.
        /// </summary>
        public bool ChimeOnly = false;
        public bool HardwiredCommand = false;
        public string AlertMessage;
        public string RunCommand = "";
        public int iImageIndex = 0;
        public bool bEmailImage = false;
        public string ExtAppWindowTitle = "";
        public string ExtAppWindowClass = "";
        public int ExtAppFeatureID = 0;
        public string MacroName = "";
        public string StandaloneAction = "";

        public DispatchTrigger()
        {
        }
        public DispatchTrigger(string _Transport, string _DeviceCode, string _Command, string _ChimeSound,
            bool _ChimeOnly, bool _HardwiredCommand, string _AlertMessage, string _RunCommand, int _ImageIndex, bool _EmailImage, 
        string _ExtAppTitle, string _ExtAppClass, int _FeatureID, string _MacroName, string _StandaloneAction)
        {
            Transport = _Transport;
            DeviceCode = _DeviceCode;
            Command = _Command;
            ChimeSound = _ChimeSound;
            ChimeOnly = _ChimeOnly;
            HardwiredCommand = _HardwiredCommand;
            AlertMessage = _AlertMessage;
            RunCommand = _RunCommand;
            iImageIndex = _ImageIndex;
            bEmailImage = _EmailImage;
            ExtAppWindowTitle = _ExtAppTitle;
            ExtAppWindowClass = _ExtAppClass;
            ExtAppFeatureID = _FeatureID;
            MacroName = _MacroName;
            StandaloneAction = _StandaloneAction;
        }
        /// <summary>
        /// Passes every field to the full constructor in its parameter order, so a newly added
        /// field must go into both the constructor and this call or copies will lose it.
        /// </summary>
        public DispatchTrigger Clone()
        {
            return new DispatchTrigger(Transport, DeviceCode, Command, ChimeSound, ChimeOnly, HardwiredCommand, AlertMessage, RunCommand, iImageIndex, bEmailImage, ExtAppWindowTitle, ExtAppWindowClass, ExtAppFeatureID, MacroName, StandaloneAction);
        }

    }
}
