/*
 * Turns incoming WacsEvent records into GenericEventData items, each holding a source key, a
 * caption, a multi-line description and a UTC timestamp. GetData is the only public method. It
 * hands the event to ProcessWacsEvent, which rewrites the event's times as local time in place and
 * then picks a handler by testing the event code's category in a fixed order. Each handler reads
 * site id, board number and IO index from the event source and uses them to look up controllers,
 * boards, doors, lifts, inputs or outputs in the shared IWacsCacheManager, returning null when a
 * required object is missing. Card events also resolve the card holder and fall back to a lift
 * lookup when no door matches. Exceptions thrown inside the handler bodies are caught and logged,
 * so those paths give null instead of throwing.
 */
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.Events;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.TransactionServer.Data.GenericEvent;
using Unity;
using System;
using System.Collections.Generic;


namespace Elmebex.Wacs.Wave.TransactionServer.Util
{
    /// <summary>
    /// Fields are assigned only in the constructor and no per-event state is kept, so each call
    /// depends only on the event passed in and on what the cache manager returns.
    /// </summary>
    internal class WacsEventProcessor
    {
        private ILogger _logger;
        private Dictionary<WacsEventCode, string> _eventNameMap;
        /// <summary>
        /// Source of every lookup in this class: controllers, boards, doors, lifts, inputs,
        /// outputs, card holders, visitors and display names. GetCardHolder may also call
        /// ResetCache on it.
        /// </summary>
        private IWacsCacheManager _cacheManager;
        /// <summary>
        /// Logger and cache manager are resolved from the Unity container once, here, so a failed
        /// resolution throws before any event is handled.
        /// </summary>
        public WacsEventProcessor(IUnityContainer container,
            Dictionary<WacsEventCode, string> eventNameMap)
        {
            this._logger = container.Resolve<ILogger>();
            this._eventNameMap = eventNameMap;
            this._cacheManager = container.Resolve<IWacsCacheManager>();
        }

        /// <summary>
        /// A null event gives null without touching the console or the cache. Otherwise the event
        /// code is written to standard output and ProcessWacsEvent's result, possibly null, is
        /// returned unchanged.
        /// </summary>
        public GenericEventData GetData(WacsEvent wacsEvent)
        {
            if (wacsEvent != null)
            {
                Console.WriteLine(wacsEvent.eventCode.ToString());
                return ProcessWacsEvent(wacsEvent);
            }
            return null;
        }

        /// <summary>
        /// Time conversion runs before dispatch because every handler prints occuredDateTime in the
        /// description and converts it back to UTC for the timestamp, so both rely on the value
        /// already being local.
        /// </summary>
        private GenericEventData ProcessWacsEvent(WacsEvent wacsEvent)
        {
            wacsEvent = ConvertToLocalTimeZone(wacsEvent);
            if (wacsEvent != null)
            {
                // Tests run top to bottom and the first match wins, so a code for which several
                // predicates hold goes to the earliest branch. Input-status and IO codes both end
                // up in IOEventTask. A code matching none is logged at debug level and gives null.
                if (wacsEvent.eventCode.IsInputStatusEvent())
                    return ProcessPacsIOEvent(wacsEvent);
                else if (wacsEvent.eventCode.IsDoorEvent())
                    return ProcessPacsDoorEvent(wacsEvent);
                else if (wacsEvent.eventCode.IsIOEvent())
                    return ProcessPacsIOEvent(wacsEvent);
                else if (wacsEvent.eventCode.IsDeviceEvent())
                    return ProcessPacsDeviceEvent(wacsEvent);
                else if (wacsEvent.eventCode.IsCardEvent())
                    return ProcessPacsCardEvent(wacsEvent);
                else if (wacsEvent.eventCode.IsOutputEvent())
                    return ProcessOutputEvent(wacsEvent);
                else 
                {
                    _logger.Debug("Unknow envent received. {0}", wacsEvent.eventCode.ToString());
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes ToLocalTime results back onto occuredDateTime and receivedDateTime of the same
        /// event object and returns that object, so the caller's event carries local times
        /// afterwards. An exception is logged as fatal and swallowed, and the event is returned
        /// with whichever field had already been converted.
        /// </summary>
        private WacsEvent ConvertToLocalTimeZone(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent != null)
                {
                    wacsEvent.occuredDateTime = wacsEvent.occuredDateTime.ToLocalTime();
                    wacsEvent.receivedDateTime = wacsEvent.receivedDateTime.ToLocalTime();
                }
                
            }
            catch(Exception ex)
            {
                _logger.Fatal("Error in ConvertToLOcalTimeZone");
                _logger.Fatal(ex.Message);
            }
            return wacsEvent;        
        }

        /// <summary>
        /// This and the next four Process methods only forward to the matching Task method, where
        /// all lookups and formatting happen.
        /// </summary>
        private GenericEventData ProcessPacsCardEvent(WacsEvent pacsCardEvent)
        {
            return CardEventTask(pacsCardEvent);
        }

        private GenericEventData ProcessPacsDeviceEvent(WacsEvent wacsEvent)
        {
            return DeviceEventTask(wacsEvent);
        }

        private GenericEventData ProcessPacsIOEvent(WacsEvent wacsEvent)
        {
            return IOEventTask(wacsEvent);
        }

        private GenericEventData ProcessPacsDoorEvent(WacsEvent wacsEvent)
        {           
            return DoorEventTask(wacsEvent);
        }

        private GenericEventData ProcessOutputEvent(WacsEvent wacsEvent)
        {
            return OutputEventTask(wacsEvent);
        }

        /// <summary>
        /// Builds a card event tied to a door. When no door matches the source, the event is passed
        /// to ElevatorCardEventTask instead. A missing controller gives null. A missing board also
        /// ends in null, because the result is built only inside the board check, though the card
        /// holder lookup still runs first.
        /// </summary>
        private GenericEventData CardEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                // The event source supplies the three lookup keys: id serves as the site id,
                // boardNumber as the board's hardware number and ioIndex as the door's index on
                // that board.
                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;
                Door door = _cacheManager.GetDoor(siteId, boardHardwareId, hardwareIndex);
                if(door == null)
                {
                    _logger.Error(wacsEvent.eventCode.ToString());
                    _logger.Error($"Unable to find the door************************ {siteId}_{boardHardwareId}_{hardwareIndex}");

                    // Falls back to a lift at the same site, board and index. The two error lines
                    // are written before the fallback even when a lift is then found.
                    return ElevatorCardEventTask(wacsEvent);
                }                

                Controller controller = _cacheManager.GetController(siteId);
                if (controller == null)
                    return null;
                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);
                // Device text is the controller name, with the board name in parentheses appended
                // when the board exists, for example controller Main and board B1 give Main( B1 ).
                string deviceName = controller.name;

                if (board != null)
                    deviceName = deviceName + "( " + board.name + " )";

                // Forcing index 0 for a double door makes both leaves produce the same map key
                // ending in _0.
                if (door.Type == DoorType.Double)
                    hardwareIndex = 0;


                string mapKey = string.Empty;
                // Key parts are D, site id, controller id, board id and the index modulo 2, so
                // only the index's parity tells doors on one board apart. Site 3, controller 7,
                // board 12 and index 5 give D_3_7_12_1, while index 4 gives D_3_7_12_0.
                if (board != null)
                {
                    // MapKey
                    mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'D', controller.siteId, controller.id, board.id, hardwareIndex % 2);
                }

                // locationName
                string locationName = _cacheManager.GetLocationName(door.bldflrId); // Building + Floor

                // eventType
                EventType eventType = wacsEvent.eventCode.IsAlarm() ? EventType.Emergency : EventType.Normal;

                // cardHolder
                string cardNumber = wacsEvent.cardNumber;
                // cardNumber is passed by ref. When the card is found, it is replaced with the
                // number stored on the cache's card record, and that replaced value is what the
                // description shows. The debug line below logs both the original and the replaced
                // number.
                Elmebex.Wacs.Api.Model.CardHolder cardHolder = GetCardHolder(wacsEvent, ref cardNumber);


                _logger.Debug(string.Format("CardEventTask Message : mapKey [{0}], eventType [{1}] wacsEvent.cardNumber [{2}] GetCardHolder.cardNumber [{3}] cardHolder [{4}]",
                    mapKey, eventType, wacsEvent.cardNumber, cardNumber, cardHolder != null? cardHolder.id.ToString():string.Empty));


                // Name
                string cardName = string.Empty;

                // Company
                string company = string.Empty;

                // Visitors are named from their visitor record, prefixed by PsnType.VISITOR in
                // square brackets, and take the visitor's company. Other holders use their own
                // name and the company name looked up by companyId. A visitor without a visitor
                // record leaves both fields empty, which drops the Name and Company lines from the
                // description.
                if (cardHolder != null)
                {
                    if (cardHolder.isVisitor == true)
                    {
                        Elmebex.Wacs.Api.Model.Visitor vis = _cacheManager.GetVisitorByPsnId(cardHolder.id);
                        if (vis != null)
                        {
                            cardName = string.Format("[{0}] {1}", PsnType.VISITOR, vis.name);

                            company = vis.company;
                        }
                    }
                    else
                    {
                        cardName = cardHolder.name;
                        company = _cacheManager.GetCompanyName(cardHolder.companyId);
                    }
                }

                if (board != null)
                {
                    // source joins the map key and the numeric event code, so D_3_7_12_1 with a
                    // code value of 40 gives D_3_7_12_1_40. caption is the cached event name,
                    // which also appears as the Event line of the description.
                    GenericEventData ged = new GenericEventData()
                    {
                        source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                        caption = _cacheManager.GetEventName(wacsEvent.eventCode),                        
                    };

                    ged.description =
                        BuildGenericEventCaption(eventType.ToString(),
                        wacsEvent.occuredDateTime.ToString(),
                        _cacheManager.GetEventName(wacsEvent.eventCode),
                        locationName,
                        door.name,
                        cardName,
                        cardNumber,
                        company,
                        deviceName);
                    // occuredDateTime was made local in ProcessWacsEvent. The description shows
                    // that local value in the default ToString format, while the timestamp
                    // converts it back to UTC and formats it as ISO 8601 with milliseconds and a
                    // literal Z.
                    ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                    return ged;
                }
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in CardEventTask : {0}", ex.Message));
                }
            }
            return null;
        }

        /// <summary>
        /// Produces one "Label: value" line per argument, each ending in a newline, in the fixed
        /// order of the parameters. Null, empty or whitespace-only values are left out entirely.
        /// For example, type Normal, an empty card holder name and device Main give text that
        /// starts with Type: Normal, has no Name line and ends with Device: Main and a newline. A
        /// call with every argument blank returns an empty string.
        /// </summary>
        private string BuildGenericEventCaption(
            string evtType, string evtTimestamp, string evtName, string evtLocation,
            string evtDoorName, string evtCardHolderName, string evtCardNumber, string evtCompany,
            string evtDeviceName)
        {
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                string.IsNullOrWhiteSpace(evtType)? "" : "Type: " + evtType + "\n",
                string.IsNullOrWhiteSpace(evtTimestamp) ? "" : "Date and Time: " + evtTimestamp + "\n",
                string.IsNullOrWhiteSpace(evtName) ? "" : "Event: " + evtName + "\n",
                string.IsNullOrWhiteSpace(evtLocation) ? "" : "Location: " + evtLocation + "\n",
                string.IsNullOrWhiteSpace(evtDoorName) ? "" : "Door Or Lift: " + evtDoorName + "\n",
                string.IsNullOrWhiteSpace(evtCardHolderName) ? "" : "Name: " + evtCardHolderName + "\n",
                string.IsNullOrWhiteSpace(evtCardNumber) ? "" : "Card Number: " + evtCardNumber + "\n",
                string.IsNullOrWhiteSpace(evtCompany) ? "" : "Company: " + evtCompany + "\n",
                string.IsNullOrWhiteSpace(evtDeviceName) ? "" : "Device: " + evtDeviceName + "\n");
        }

        /// <summary>
        /// Card event for a lift, reached from CardEventTask when no door matches. The lift is
        /// looked up with the same site, board and index, and null is returned when none exists.
        /// The location here is the building name alone, and the device line is left blank.
        /// </summary>
        private GenericEventData ElevatorCardEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;

                //Logics start here
                //Check if door or elevator...at this point taking only the elevator in to consideration
                Controller controller = _cacheManager.GetController(siteId);
                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);

                Lift elevator = _cacheManager.GetElevator(siteId, boardHardwareId, hardwareIndex);
                if (elevator == null)
                {
                    _logger.Error(wacsEvent.eventCode.ToString());
                    _logger.Error($"Unable to find the door************************ {siteId}_{boardHardwareId}_{hardwareIndex}");

                    return null;
                }

                string mapKey = string.Empty;

                // The key is filled only when both controller and board exist. With a board but no
                // controller, a result is still built, and its source is an underscore plus the
                // code number, such as _40.
                if (controller != null && board != null)
                {
                    // MapKey
                    mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'D', controller.siteId, controller.id, board.id, hardwareIndex % 2);

                    _logger.Debug(mapKey);
                }



                // locationName
                string locationName = _cacheManager.GetBuildingName(elevator.bldId); // Building + Floor

                // eventType
                EventType eventType = wacsEvent.eventCode.IsAlarm() ? EventType.Emergency : EventType.Normal;

                // cardHolder
                string cardNumber = wacsEvent.cardNumber;
                Elmebex.Wacs.Api.Model.CardHolder cardHolder = GetCardHolder(wacsEvent, ref cardNumber);
              

                // Name
                string cardName = string.Empty;

                // Company
                string company = string.Empty;

                if (cardHolder != null)
                {
                    if (cardHolder.isVisitor == true)
                    {
                        Elmebex.Wacs.Api.Model.Visitor vis = _cacheManager.GetVisitorByPsnId(cardHolder.id);
                        if (vis != null)
                        {
                            cardName = string.Format("[{0}] {1}", PsnType.VISITOR, vis.name);

                            company = vis.company;
                        }
                    }
                    else
                    {
                        cardName = cardHolder.name;
                        company = _cacheManager.GetCompanyName(cardHolder.companyId);
                    }
                }

                // Without a board nothing is built and the method falls through to return null.
                if (board != null)
                {
                    GenericEventData ged = new GenericEventData()
                    {
                        source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                        caption = _cacheManager.GetEventName(wacsEvent.eventCode),
                    };

                    ged.description =
                        BuildGenericEventCaption(eventType.ToString(),
                        wacsEvent.occuredDateTime.ToString(),
                        _cacheManager.GetEventName(wacsEvent.eventCode),
                        locationName,
                        elevator.name,
                        cardName,
                        cardNumber,
                        company, 
                        string.Empty);
                    ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                    return ged;
                }
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in CardEventTask : {0}", ex.Message));
                }
            }
            return null;
        }

        /// <summary>
        /// Handles controller, reader and input-state device events. A missing controller gives
        /// null, while a missing board only changes which names and ids are used. The key prefix is
        /// I, and its last part is the raw IO index rather than its parity.
        /// </summary>
        private GenericEventData DeviceEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;
                Controller controller = _cacheManager.GetController(siteId);
                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);

                if (controller == null)
                {
                    if (this._logger != null)
                    {
                        this._logger.Error(string.Format("Error in DeviceEventTask : Controller Not Found {0}", siteId));
                    }
                    return null;
                }

                string deviceName = controller.name;
                int deviceId = controller.id;
                string locationName = string.Empty;

                // acu_offline, acu_online 
                if (wacsEvent.eventCode != WacsEventCode.CONTROLLER_OFFLINE &&
                    wacsEvent.eventCode != WacsEventCode.CONTROLLER_ONLINE)
                {
                    if (board != null)
                    {
                        deviceName = deviceName + "( " + board.name + " )";
                        deviceId = board.id;
                    }
                }

                // reader_offline, reader_online 
                if (wacsEvent.eventCode == WacsEventCode.READER_OFFLINE || wacsEvent.eventCode == WacsEventCode.READER_ONLINE)
                {
                    // If readers then these ids are the door hardware index
                    int index = wes.ioIndex;
                    Door door = _cacheManager.GetDoor(siteId, boardHardwareId, index);

                    if(door == null)
                    {
                        _logger.Error(wacsEvent.eventCode.ToString());
                        _logger.Error($"Unable to find the door************************ {siteId}_{boardHardwareId}_{index}");
                        return null;
                    }

                    locationName = _cacheManager.GetLocationName(door.bldflrId);
                    deviceName = door.name + $" ( Reader {index+1} )";                    
                }
                else // input_alrm, input_norm 
                {
                    // Other codes take their location from the input at this board and index.
                    // Without a board or input the location stays empty and its line is omitted
                    // from the description.
                    if (board != null)
                    {
                        Elmebex.Wacs.Api.Model.Input input = _cacheManager.GetInput(board.id, hardwareIndex);
                        if (input != null)
                        {
                            locationName = _cacheManager.GetLocationName(input.blfId);
                        }
                    }
                }

                // eventType
                EventType eventType = wacsEvent.eventCode.IsAlarm() ? EventType.Emergency : EventType.Normal;                               
               
                // Example: CONTROLLER_OFFLINE at site 3 with controller id 7 and IO index 0 keeps
                // deviceId 7 and gives I_3_7_7_0. A non-controller event on board id 12 would give
                // I_3_7_12_0 instead.
                string mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'I', controller.siteId, controller.id, deviceId, hardwareIndex);
                this._logger.Debug(mapKey);

                GenericEventData ged = new GenericEventData()
                {
                    source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                    caption = _cacheManager.GetEventName(wacsEvent.eventCode),
                };

                ged.description =
                    BuildGenericEventCaption(eventType.ToString(),
                    wacsEvent.occuredDateTime.ToString(),
                    _cacheManager.GetEventName(wacsEvent.eventCode),
                    locationName,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    deviceName);
                ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                return ged;
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in CardEventTask : {0}", ex.Message));
                }
            }
            
            return null;
        }


        /// <summary>
        /// Handles input events such as door monitoring, auxiliary and custom inputs. Board and
        /// input must both be in the cache, or null is returned. The device line combines input and
        /// board names, for example Input 1 ( B1 ).
        /// </summary>
        private GenericEventData IOEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;

                // The controller may be null here. It affects only the map key, not whether a
                // result is produced.
                Controller controller = _cacheManager.GetController(siteId);

                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);
                if(board == null)
                {
                    if (this._logger != null)
                    {
                        this._logger.Error(string.Format("Board Not Found in IOEventTask : controller {0} boardNumber {1}",
                            siteId, boardHardwareId));
                    }

                    return null;
                }


                    // door_forced_open, door_heldopen, door_normal, aux_input_alrm, aux_input_norm
                    // custom_input_alrm  custom_input_norm
                    Elmebex.Wacs.Api.Model.Input input = _cacheManager.GetInput(board.id, hardwareIndex);
                if (input == null)
                {
                    if (this._logger != null)
                    {
                        this._logger.Error(string.Format("Board Not Found in IOEventTask : controller {0} boardNumber {1} input hardware Index {2}",
                            siteId, boardHardwareId, hardwareIndex));
                    }

                    return null;
                }
                bool isCustomInput = wacsEvent.eventCode == WacsEventCode.CUSTOM_IN_ALARM && input.Type == InputType.General;



                string locationName = _cacheManager.GetLocationName(input.blfId);
                string key = string.Format("{0} ( {1} )", input.name, board.name);

                // eventType
                EventType eventType =
                    wacsEvent.eventCode.IsAlarm() ? EventType.Emergency : EventType.Normal;


                string mapKey = string.Empty;

                // The key ends with the input's own hardwareId, not the event's IO index. Without
                // a controller the key stays empty, and source is just an underscore and the code
                // number.
                if(controller != null)
                {
                    mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'I', controller.siteId, controller.id, board.id, input.hardwareId);
                }
              

                GenericEventData ged = new GenericEventData()
                {
                    source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                    caption = _cacheManager.GetEventName(wacsEvent.eventCode),
                };

                ged.description =
                    BuildGenericEventCaption(eventType.ToString(),
                    wacsEvent.occuredDateTime.ToString(),
                    _cacheManager.GetEventName(wacsEvent.eventCode),
                    locationName,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    key);
                ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                return ged;
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in CardEventTask : {0}", ex.Message));
                }
            }
            
            return null;
        }

        /// <summary>
        /// Follows the IOEventTask flow for outputs. Board and output are required, the key prefix
        /// is O and ends with the output's hardwareId, and the event type is always Normal because
        /// no alarm test is applied here.
        /// </summary>
        private GenericEventData OutputEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;
                // The controller may be null. It is used only to build the key, which then stays
                // empty.
                Controller controller = _cacheManager.GetController(siteId);

                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);
                if(board == null)
                {
                    if (this._logger != null)
                    {
                        this._logger.Error(string.Format("Board Not Found in OutputEventTask : controller {0} boardNumber {1}",
                            siteId, boardHardwareId));
                    }

                    return null;
                }


                Elmebex.Wacs.Api.Model.Output output = _cacheManager.GetOutput(board.id, hardwareIndex);
                if(output == null)
                {
                    if (this._logger != null)
                    {
                        this._logger.Error(string.Format("Output Not Found in OutputEventTask: controller {0} boardNumber {1} output hardware Index {2}",
                            siteId, boardHardwareId, hardwareIndex));
                    }

                    return null;
                }

                
                string locationName = _cacheManager.GetLocationName(output.blfId);
                string key = string.Format("{0} ( {1} )", output.name, board.name);


                // eventType
                EventType eventType = EventType.Normal;

                string mapKey = string.Empty;

                if (controller != null)
                {
                    mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'O', controller.siteId, controller.id, board.id, output.hardwareId);
                }

                    GenericEventData ged = new GenericEventData()
                {
                    source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                    caption = _cacheManager.GetEventName(wacsEvent.eventCode),
                };

                ged.description =
                    BuildGenericEventCaption(eventType.ToString(),
                    wacsEvent.occuredDateTime.ToString(),
                    _cacheManager.GetEventName(wacsEvent.eventCode),
                    locationName,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    key);
                ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");


                return ged;
            }
            catch(Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in OutputEventTask : {0}", ex.Message));
                }
            }
            
            return null;
        }

        /// <summary>
        /// Door events without a card. Controller and door must exist, otherwise the result is
        /// null. The description carries location, door name and device text but no card holder
        /// fields. Without a board no result is built and null is returned.
        /// </summary>
        private GenericEventData DoorEventTask(WacsEvent wacsEvent)
        {
            try
            {
                if (wacsEvent == null)
                    return null;

                WacsEventSource wes = wacsEvent.source;
                if (wes == null)
                    return null;

                int siteId = wes.id;
                int boardHardwareId = wes.boardNumber;
                int hardwareIndex = wes.ioIndex;
                Controller controller = _cacheManager.GetController(siteId);
                if (controller == null)
                    return null;
                Board board = _cacheManager.GetBoard(siteId, boardHardwareId);
                string deviceName = controller.name;
                
                if (board != null)
                    deviceName = deviceName + "( " + board.name + " )";

                // The door is found by site id, board number and IO index, the same triple card
                // events use.
                Elmebex.Wacs.Api.Model.Door door = _cacheManager.GetDoor(siteId, boardHardwareId, hardwareIndex);
                if(door == null)
                {
                    _logger.Error(wacsEvent.eventCode.ToString());
                    _logger.Error($"Unable to find the door************************ {siteId}_{boardHardwareId}_{hardwareIndex}");

                    return null;
                }

                // Both leaves of a double door share the source key of leaf 0, as in card events.
                if (door.Type == DoorType.Double)
                    hardwareIndex = 0;

                string locationName = _cacheManager.GetLocationName(door.bldflrId);

                // eventType
                EventType eventType = wacsEvent.eventCode.IsAlarm() ? EventType.Emergency : EventType.Normal;
                
                // The key follows the card event format: D, site id, controller id, board id and
                // index parity. A double door's index was forced to 0 above, so its leaves share
                // one key.
                if (board != null)
                {
                    // MapKey
                    string mapKey = string.Format("{0}_{1}_{2}_{3}_{4}", 'D', controller.siteId, controller.id, board.id, hardwareIndex % 2);
                    this._logger.Debug(mapKey);


                    
                    GenericEventData ged = new GenericEventData()
                    {
                        source = string.Format("{0}_{1}", mapKey, (int)wacsEvent.eventCode),
                        caption = _cacheManager.GetEventName(wacsEvent.eventCode),
                    };

                    ged.description =
                        BuildGenericEventCaption(eventType.ToString(),
                        wacsEvent.occuredDateTime.ToString(),
                        _cacheManager.GetEventName(wacsEvent.eventCode),
                        locationName,
                        door.name,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        deviceName);
                    ged.timestamp = wacsEvent.occuredDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                    return ged;
                }
            }
            catch (Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(string.Format("Error in CardEventTask : {0}", ex.Message));
                }
            }
            
            return null;
        }

        /// <summary>
        /// Resolves only card-id event codes; for any other code it returns null and leaves
        /// cardNumber unchanged. A cache miss calls ResetCache and retries the lookup once. On a
        /// hit the holder is fetched by psnId and cardNumber is overwritten with the stored card
        /// number. Exceptions are logged, and whatever holder was found before the failure is
        /// returned.
        /// </summary>
        private Elmebex.Wacs.Api.Model.CardHolder GetCardHolder(WacsEvent pacsCardEvent, ref string cardNumber, bool resetCache = false)
        {
            Elmebex.Wacs.Api.Model.CardHolder cardHolder = null;
            try
            {
                if (pacsCardEvent != null)
                {
                    if(pacsCardEvent.eventCode.IsCardIdEvent())
                    {
                        Elmebex.Wacs.Api.Model.CardHolderCard cardHolderCard =
                            this._cacheManager.GetCardHolderCard(cardNumber);
                        if (cardHolderCard != null)
                        {
                            cardHolder = this._cacheManager.GetCardHolder(cardHolderCard.psnId);
                            cardNumber = cardHolderCard.cardNumber;
                        }
                        else
                        {
                            // This path runs every time an unknown card number is seen, so a card
                            // that stays unknown calls ResetCache on each of its events.
                            this._cacheManager.ResetCache();

                            cardHolderCard = this._cacheManager.GetCardHolderCard(cardNumber);
                            if (cardHolderCard != null)
                            {
                                cardHolder = this._cacheManager.GetCardHolder(cardHolderCard.psnId);
                                cardNumber = cardHolderCard.cardNumber;
                            }
                        }
                    }
                   
                }
            }
            catch(Exception ex)
            {
                if (this._logger != null)
                {
                    this._logger.Error(ex.Message);
                }
            }

            return cardHolder;
        }
    }
}
