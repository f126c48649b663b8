/*
 * Holds the program's shared state as static properties, each backed by a private static field.
 * Most of them create or load their object on the first read and then return that same object from
 * the field. The forms and helpers reach settings, statistics, macros, triggers, motion sensors
 * and the dispatcher variables through it; for example, SubstituteParams and the setvariable
 * command share Variables. Settings come before triggers: the trigger accessor reads
 * _DispatchSettings both to choose where to load from and to run the one-time trigger migration.
 */
using System;
using System.Collections;
using X10Dispatch.Classes;
using application_host.GUI;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace X10Dispatch
{
	/// <summary>
	/// Summary description for Whiteboard.
	/// </summary>
	public class Whiteboard
	{
		/// <summary>
		/// Each field stays null until its accessor first runs. _DispatchGUIUserSettingsStatic and
		/// _DispatchAlertsRaisedStatic are the exceptions: no accessor here ever creates them.
		/// </summary>
		static Classes.DispatchSettings _DispatchSettingsStatic;
		static DispatchStatistics _DispatchStatisticsStatic;
		static FileLocations _DispatchFileLocationsStatic;
		static DispatchUserConfig _DispatchUserConfigStatic;
		static Hashtable _DispatchVariablesStatic;
		static System.Windows.Forms.ListView _DispatchAlertsRaisedStatic;
		static DispatchTriggers _DispatchTriggersStatic;
		static DispatchMotionSensors _DispatchMotionSensorsStatic;
		static TriggerSufficient _DispatchTriggerBeingConfiguredStatic;
		static GUI_Settings _DispatchGUISettingStatic;
		static DispatchWindowPositions _DispatchWindowPositionsStatic;
		static DispatchNoticeSettings _DispatchNoticeSettingsStatic;
		static DispatchEmailSettings _DispatchEmailSettingsStatic;
		static DispatchTimeTable _DispatchTimeTableStatic;
		static GUI_UserSettings _DispatchGUIUserSettingsStatic;
		static RegistryAccess _DispatchRegistryStatic;
		static DispatchMacros _DispatchMacrosStatic;
#region Importance Singletons / Dependency-Free Accessors

		static public RegistryAccess _DispatchRegistry {
			get {
				if (_DispatchRegistryStatic == null) _DispatchRegistryStatic = new RegistryAccess();
				return _DispatchRegistryStatic;
			}
		}

		static public DispatchMacros _DispatchMacros {
			get {
				if (_DispatchMacrosStatic == null) {
					_DispatchMacrosStatic = new X10Dispatch.Classes.DispatchMacros();
				}
				return _DispatchMacrosStatic;
			}
		}

		static public DispatchEmailSettings _DispatchEmailSettings {
			get {
				if (_DispatchEmailSettingsStatic == null) {
					_DispatchEmailSettingsStatic = new X10Dispatch.Classes.DispatchEmailSettings();
				}
				return _DispatchEmailSettingsStatic;
			}
		}

		static public DispatchNoticeSettings _DispatchNoticeSettings {
			get {
				if (_DispatchNoticeSettingsStatic == null) {
					_DispatchNoticeSettingsStatic = new X10Dispatch.Classes.DispatchNoticeSettings();
				}
				return _DispatchNoticeSettingsStatic;
			}
		}

		static public DispatchWindowPositions _DispatchWindowPositions {
			get {
				if (_DispatchWindowPositionsStatic == null) {
					_DispatchWindowPositionsStatic = new X10Dispatch.Classes.DispatchWindowPositions();
				}
				return _DispatchWindowPositionsStatic;
			}
		}

		static public DispatchTimeTable _DispatchTimeTable {
			get {
				if (_DispatchTimeTableStatic == null) {
					_DispatchTimeTableStatic = new X10Dispatch.Classes.DispatchTimeTable();
				}
				return _DispatchTimeTableStatic;
			}
		}

		static public GUI_Settings _DispatchGUIPackage {
			get {
				if (_DispatchGUISettingStatic == null) _DispatchGUISettingStatic = new application_host.GUI.GUI_Settings();
				return _DispatchGUISettingStatic;
			}
		}
		/// <summary>
		/// Returns the field as it stands, with no lazy creation, so a caller can get null and must
		/// check for it.
		/// </summary>
		static public GUI_UserSettings _DispatchGUIUserSettingsPackage {
			get {
				return _DispatchGUIUserSettingsStatic;
			}
		}

		static public DispatchStatistics _DispatchStatistics {
			get {
				if (_DispatchStatisticsStatic == null) _DispatchStatisticsStatic = new X10Dispatch.Classes.DispatchStatistics();
				return _DispatchStatisticsStatic;
			}
		}

		static public Classes.DispatchSettings _DispatchSettings {
			get {
				// Loaded once from DispatchSettings.LoadedObject. Every later read returns that
				// cached object, even if the settings file changes on disk.
				if (_DispatchSettingsStatic == null) {
					// But we also need to load the triggers, which is defined later.
					_DispatchSettingsStatic = Classes.DispatchSettings.LoadedObject;
				}
				return _DispatchSettingsStatic;
			}
		}

		static public FileLocations _DispatchFileLocations {
			get {
				if (_DispatchFileLocationsStatic == null) _DispatchFileLocationsStatic = new X10Dispatch.Classes.FileLocations();
				return _DispatchFileLocationsStatic;
			}
		}
#endregion
#region Important Singletons

		static public DispatchTriggers _DispatchTriggers {
			get {
				// The first read picks a source in this order: the file path held in the settings'
				// Triggers entry, then the older XML triggers file through LoadedObject, otherwise
				// a new empty set.
				if (_DispatchTriggersStatic == null) {
					// Then create triggers if we need them, and then call CreateTriggers.
					if (_DispatchSettings.Triggers != null) {
						_DispatchTriggersStatic = DispatchTriggers.Deserialize(_DispatchSettings.Triggers.FilePath).DispatchTriggers;
					}
					else if (System.IO.File.Exists(_DispatchFileLocations.OldXMLTriggersFile)) {
						_DispatchTriggersStatic = DispatchTriggers.LoadedObject;
					}
					else {
						_DispatchTriggersStatic = new DispatchTriggers();
					}
				}
				// So the nested calls avoid constructor fun.
				if (_DispatchTriggersStatic.Array == null)
					_DispatchTriggersStatic.Array = new TriggerSufficient[0];

				// The flag is set before CreateTriggers runs. Any read of this property made
				// during CreateTriggers or SaveSettings therefore skips this branch instead of
				// migrating again, and SaveSettings stores the flag.
				if (! _DispatchSettings.triggersMigrated) {
					_DispatchSettings.triggersMigrated = true;
					_DispatchSettings.CreateTriggers();
					_DispatchSettings.SaveSettings();
				}

				// This loop, like the Array check and the migration check above, runs on every
				// read, not just the first. Each non-null trigger is converted with
				// ToDispatchTrigger and written into a fresh list item; null slots are skipped.
				for (int i = 0; i < _DispatchTriggersStatic.Array.Length; ++i) {
					if (_DispatchTriggersStatic.Array[i] != null) {
						System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
						Util.UpdateTriggerItem(item, _DispatchTriggersStatic.Array[i].ToDispatchTrigger());
					}
				}
				return _DispatchTriggersStatic;
			}
		}

		static public DispatchMotionSensors _DispatchMotionSensors {
			get {
				if (_DispatchMotionSensorsStatic == null)
                {
                    // A missing motion-sensor file gives an empty collection. From then on the
                    // cached collection is returned, even if the file appears later.
                    if (System.IO.File.Exists(_DispatchFileLocations.XMLMotionSensorsFile))
                        _DispatchMotionSensorsStatic = DispatchMotionSensors.Deserialize(_DispatchFileLocations.XMLMotionSensorsFile).MotionSensors;
                    else
                        _DispatchMotionSensorsStatic = new DispatchMotionSensors();
                }
				return _DispatchMotionSensorsStatic;
			}
		}
#endregion
#region UI - related Singletons
		static public bool MakeTutorThread;
		static public fTutor TutorWindow;
		static public ArrayList PepTip = new ArrayList();

		static public DispatchUserConfig _DispatchUserConfig {
			get {
				if (_DispatchUserConfigStatic == null) _DispatchUserConfigStatic = new X10Dispatch.Classes.DispatchUserConfig();
				return _DispatchUserConfigStatic;
			}
		}

		/// <summary>
		/// Created empty on the first read and then shared, so every caller edits the same
		/// instance.
		/// </summary>
		static public TriggerSufficient _DispatchTriggerBeingConfigured {
			get {
				if (_DispatchTriggerBeingConfiguredStatic == null) _DispatchTriggerBeingConfiguredStatic = new X10Dispatch.Classes.TriggerSufficient();
				return _DispatchTriggerBeingConfiguredStatic;
			}
		}

		/// <summary>
		/// Hashtable compares string keys case-sensitively by default. "SetVariable Temp=1" and
		/// "SetVariable temp=2" therefore make two separate variables, and SubstituteParams matches
		/// %Temp% only against the first.
		/// </summary>
		static public Hashtable Variables {
			get {
				if (Whiteboard._DispatchVariablesStatic == null) Whiteboard._DispatchVariablesStatic = new Hashtable();
				return Whiteboard._DispatchVariablesStatic;
			}
		}

		/// <summary>
		/// Returns the field with no lazy creation, so the result can be null.
		/// </summary>
		static public System.Windows.Forms.ListView AlertsRaised {
			get {
				return _DispatchAlertsRaisedStatic;
			}
		}
#endregion
	}
}
