using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace X10Dispatch.Classes
{
    /// <summary>
    /// Provides a base class for a macro Action class that derives from BaseAction. 
    /// </summary>
    /// <remarks>
    /// See also comments in the BaseAction class about the design.
    /// </remarks>
    [Serializable,
    XmlInclude(typeof(TTSMailSummaryAction)),
    XmlInclude(typeof(TTSMailCheckAction)),
    XmlInclude (typeof(DisarmAction)),
    XmlInclude (typeof(TweetAction)),
    XmlInclude (typeof(EmailImageAction)),
    XmlInclude (typeof(ResetWebalertsAction)),
    XmlInclude (typeof(RunProgramAction)),
    XmlInclude (typeof(EmailTextAction)),
    XmlInclude (typeof(AppControlAction)),
    XmlInclude (typeof(CountdownAction)),
    XmlInclude (typeof(SendPLCAction)),
    XmlInclude (typeof(TTSDateTimeAction)),
    XmlInclude (typeof(RunDispatcherScriptAction)),
    XmlInclude (typeof(ArmAction)),
    XmlInclude (typeof(DelayAction)),
    XmlInclude (typeof(TTSSpeakAction)),
    XmlInclude (typeof(TTSCountdownAction))
    ]
    public class DispatchAction
    {
        /// <summary>
        /// Provides an optional user changeable name property.
        /// </summary>
        /// <remarks>
        /// Many Action classes will have a fixed Name to identify it. Some may want to be able to 
        /// have a user changeable name. This property supports that ability allowing the user to name 
        /// the action. If the user does not name the Action the class defined Name shoudl be used.
        /// </remarks>
        [Description("(Optional) Only set this if it is in the 'Standalone Action' macro collection.")]
        public string ActionName { 
            get { return _ActionName; } 
            set { _ActionName = value; } 
        }

        #region Members
        /// <summary>
        /// Starts as an empty string so that an unnamed action's ToString returns "" instead of
        /// null.
        /// </summary>
        private string _ActionName = "";
        #endregion Members


        //default constructor for serialization
        public DispatchAction() {}

        /// <summary>
        /// MemberwiseClone makes a shallow copy: fields of derived actions that hold reference
        /// types stay shared between the original and the copy. The returned object has the same
        /// runtime type as the original.
        /// </summary>
        public DispatchAction Clone() {
            return (DispatchAction)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns only the optional user name, so an action without one shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return _ActionName;
        }


        /// <summary>
        /// This is the virtual method that performs the action the DispAction is meant to do. The
        /// CallInfo argumen is provided to allow for a log message to identify the source of the 
        /// action.
        /// </summary>
        /// <param name="CallerInfo">
        /// This argument is provided for logging purposes and should be a short string message
        /// that identifies the context of the call - in other words who called the method.
        /// </param>
        public virtual void PerformAction(string CallerInfo){}

    }
}
