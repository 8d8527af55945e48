/*
 * Fixed values for talking to WAVE: REST resource paths, enums for HTTP method, event state,
 * device status, event and action types and icons, plus role ids and result strings.
 * WaveRestClient joins the paths to its https base address and casts Method straight into
 * RestSharp's Method. The SourceSync value and the first role id match the defaults that the event
 * condition and Metadata classes put into their JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elmebex.Wacs.Wave.Api.Model
{
    public class WaveRestAPIConstant
    {
        public class Resource
        {
            /// <summary>
            /// Used twice by WaveRestClient: POSTed to log in, and with the session token appended
            /// as a path segment to check how long the session still lives.
            /// </summary>
            public const string TokenResource = "/rest/v2/login/sessions";
            public const string CreateEventResource = "api/createEvent";

            /// <summary>
            /// Get available devices
            /// e.g. ?deviceUUIDs[]={GUID}, ?name={String}|regex., ?slicing={Uint}, ?limit={Uint}, ?status={String}, ?sort={Array}, ?offset={Long}, ?swapCoordinates={Bool}
            /// </summary>
            public const string GetCameras = "/rest/v2/devices?deviceType=Camera"; 

            /// <summary>
            /// WAVE Creation Event - POST
            /// </summary>
            public const string SaveEventRule = "/ec2/saveEventRule";

            /// <summary>
            /// WAVE Removal Event - post
            /// </summary>
            public const string RemoveEventRule = "/ec2/removeEventRule";

            /// <summary>
            /// Get server list
            /// </summary>
            public const string GetServers = "/rest/v2/servers/this";

            /// <summary>
            /// Get Event Rule
            /// </summary>
            public const string GetEventRule = "/ec2/getEventRules";
        }

        public enum EventState
        {
            /// <summary>
            /// Declared in this order, so Inactive is 0, Active 1 and Undefined 2.
            /// </summary>
            Inactive,
            Active,
            Undefined,
        }
        /// <summary>
        /// WaveRestClient.Execute casts this enum to RestSharp's Method by number, so GET is 0,
        /// POST 1 and so on; the members must stay in this order, and only POST and PUT get a
        /// request body there.
        /// </summary>
        public enum Method
        {
            GET,
            POST,
            PUT,
            DELETE,
            HEAD,
            OPTIONS,
            PATCH,
            MERGE,
        }

        public class SourceSync
        {
            /// <summary>
            /// Same text as the sourceSync default in the event condition classes.
            /// </summary>
            public const string WACS = "WACS";
        }

        public class RoleWAVE 
        {
            /// <summary>
            /// Two fixed role ids; the first is the default instigator in Api.Metadata.
            /// </summary>
            public static readonly List<string> OwnerAndAdministrator = new List<string> { "{00000000-0000-0000-0000-100000000000}", "{00000000-0000-0000-0000-100000000001}" };
        }

        /// <summary>
        /// Each member carries its camel-case text in a Description attribute, for code that maps
        /// between the enum and that text.
        /// </summary>
        public enum Status
        {
            [Description("offline")]
            Offline,
            [Description("unauthorized")]
            Unauthorized,
            [Description("online")]
            Online,
            [Description("recording")]
            Recording,
            [Description("undefined")]
            Undefined,
            [Description("incompatible")]
            Incompatible,
            [Description("mismatchedCertificate")]
            MismatchedCertificate,
        }

        public enum EventType
        {
            UndefinedEvent,
            CameraMotionEvent,
            CameraInputEvent,
            CameraDisconnectEvent,
            StorageFailureEvent,
            NetworkIssueEvent,
            CameraIpConflictEvent,
            ServerFailureEvent,
            ServerConflictEvent,
            ServerStartEvent,
            LicenseIssueEvent,
            BackupFinishedEvent,
            SoftwareTriggerEvent,
            AnalyticsSdkEvent,
            PluginDiagnosticEvent,
            PoeOverBudgetEvent,
            FanErrorEvent,
            AnalyticsSdkObjectDetected,
            DerverCertificateError,
            DystemHealthEvent,
            MaxSystemHealthEvent,
            AnyCameraEvent,
            AnyServerEvent,
            AnyEvent,
            UserDefinedEvent,
            ServerCertificateError,
        }

        public enum ActionType
        {
            UndefinedAction,
            CameraOutputAction,
            bookmarkAction,
            CameraRecordingAction,
            PanicRecordingAction,
            SendMailAction,
            diagnosticsAction,
            ShowPopupAction,
            PlaySoundAction,
            PlaySoundOnceAction,
            SayTextAction,
            ExecutePtzPresetAction,
            showTextOverlayAction,
            ShowOnAlarmLayoutAction,
            ExecHttpRequestAction,
            AcknowledgeAction,
            FullscreenCameraAction,
            ExitFullscreenAction,
            OpenLayoutAction,
            BuzzerAction,
            PushNotificationAction,
            ShowIntercomInformer
        }

        public enum Icon
        {
            _door_closed,
            _door_opened,
            _lock_unlocked,
            _parking_gates_open,
            _lights_off,
            _lights_on
        }
    }

    /// <summary>
    /// Shared result strings; these are static fields, not constants, so any code can reassign
    /// them.
    /// </summary>
    public class Common
    {
        public static string SUCCESS = "Success";
        public static string FAIL = "Fail";
        public class EventRule
        {
            public static string IdError = "{00000000-0000-0000-0000-000000000000}";
        }
    }
}
