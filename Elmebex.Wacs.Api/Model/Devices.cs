/*
 * Models the gateway's resources as WacsBase subclasses, each giving the REST path it lives under
 * and the key that names one item. Devices form a chain: a Controller is found by siteId, Boards
 * point to it by controllerId, and Doors and Lifts point to a Board by boardId and are told apart
 * on it by hardwareId, as are Inputs and Outputs. Cardholders, cards, companies, buildings and
 * floors are linked by ids in the same way. WacsCacheManager walks these links to name an event's
 * device, person and place.
 */
namespace Elmebex.Wacs.Api.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A controller; a WACS site manager serves one site, and an event names the site's
    /// controller by its siteId.
    /// </summary>
    public class Controller : WacsBase
    {
        public int id { get; set; }
        public int siteId { get; set; }
        public string name { get; set; }
        public string MAC { get; set; }

        /// <summary>
        /// System resources sit under system/, so this gives system/controllers/.
        /// </summary>
        public override string Uri => SYSTEM_URI + "controllers/";
        /// <summary>
        /// The decimal id names one item, so id 12 gives "12".
        /// </summary>
        public override string Key => id.ToString();
    }

    /// <summary>
    /// hardwareId is the board number that events and commands name.
    /// </summary>
    public class Board : WacsBase
    {
        public int id { get; set; }
        /// <summary>
        /// Matched against Controller.id, not siteId, in WacsCacheManager.GetBoard.
        /// </summary>
        public int controllerId { get; set; }
        public int hardwareId { get; set; }
        public string name { get; set; }

        public override string Uri => SYSTEM_URI + "boards/";
        public override string Key => id.ToString();
    }

    public enum DoorType
    {
        Single,
        Double
    }

    public class Door : WacsBase
    {
        public int id { get; set; }
        public int boardId { get; set; }
        /// <summary>
        /// The door's index on its board; GetDoor matches it together with boardId to pick one
        /// door.
        /// </summary>
        public int hardwareId { get; set; }
        public string name { get; set; }
        /// <summary>
        /// A BuildingFloor id, the kind GetLocationName takes.
        /// </summary>
        public int bldflrId { get; set; }
        public DoorType Type { get; set; }

        public override string Uri => SYSTEM_URI + "doors/";
        public override string Key => id.ToString();
    }

    public class Lift : WacsBase
    {
        public int id { get; set; }
        public int boardId { get; set; }
        public int hardwareId { get; set; }
        public string name { get; set; }
        /// <summary>
        /// A Building id; a lift names its building, not a floor.
        /// </summary>
        public int bldId { get; set; }

        public override string Uri => SYSTEM_URI + "lifts/";
        public override string Key => id.ToString();
    }

    public enum InputType
    {
        General
    }

    public class Input : WacsBase
    {
        public int id { get; set; }
        public int boardId { get; set; }
        public int hardwareId { get; set; }
        public string name { get; set; }
        public int blfId { get; set; }
        public InputType Type { get; set; }

        public override string Uri => SYSTEM_URI + "inputs/";
        public override string Key => id.ToString();
    }

    public class Output : WacsBase
    {
        public int id { get; set; }
        public int boardId { get; set; }
        public int hardwareId { get; set; }
        public string name { get; set; }
        public int blfId { get; set; }

        public override string Uri => SYSTEM_URI + "outputs/";
        public override string Key => id.ToString();
    }

    public class CardHolder : WacsBase
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool? isVisitor { get; set; }
        public int companyId { get; set; }
        public CardHolderPhoto photo { get; set; }

        /// <summary>
        /// Operations resources sit under operations/, giving operations/cardholders/.
        /// </summary>
        public override string Uri => OPERATIONS_URI + "cardholders/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// Not a WacsBase, so it has no path of its own and travels inside a CardHolder.
    /// </summary>
    public class CardHolderPhoto
    {
        public int psnId { get; set; }
        public string photo { get; set; }

        public CardHolderPhoto(int psnId, string photo)
        {
            this.psnId = psnId;
            this.photo = photo;
        }
    }

    public class CardHolderCard : WacsBase
    {
        public int id { get; set; }
        /// <summary>
        /// The CardHolder.id of the card's owner; GetCardHolderCard finds the card by number, and
        /// this id leads on to GetCardHolder.
        /// </summary>
        public int psnId { get; set; }
        public string cardNumber { get; set; }

        public override string Uri => OPERATIONS_URI + "cards/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// Not a WacsBase: it comes from IWacsDataProvider.GetVisitorByPsnId one person at a time
    /// rather than from GetAll, and carries the company's name rather than its id.
    /// </summary>
    public class Visitor
    {
        public string name { get; set; }
        public string photo { get; set; }
        public string company { get; set; }
    }

    public class Company : WacsBase
    {
        public int id { get; set; }
        public string name { get; set; }

        public override string Uri => OPERATIONS_URI + "companies/";
        public override string Key => id.ToString();
    }

    public class Building : WacsBase
    {
        public int id { get; set; }
        public string name { get; set; }

        public override string Uri => SYSTEM_URI + "buildings/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// A floor of a building; devices name it by its id (bldflrId).
    /// </summary>
    public class BuildingFloor : WacsBase
    {
        public int id { get; set; }
        public int bldId { get; set; }
        public string name { get; set; }

        public override string Uri => SYSTEM_URI + "buildingfloors/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// The display name of an event code.
    /// </summary>
    public class EventCodeName : WacsBase
    {
        public Events.WacsEventCode eventCode { get; set; }
        public string name { get; set; }

        public override string Uri => SYSTEM_URI + "eventcodes/";
        /// <summary>
        /// The code is cast to uint and printed in decimal, so the code's numeric value names the
        /// item.
        /// </summary>
        public override string Key => ((uint)eventCode).ToString();
    }

    public class UserAccount : WacsBase
    {
        public int id { get; set; }
        public string loginId { get; set; }

        public override string Uri => SYSTEM_URI + "users/";
        public override string Key => id.ToString();
    }

    public class UserAssetControl
    {
        public int id { get; set; }
        public List<DoorAsset> doors { get; set; }

        public class DoorAsset
        {
            public int doorId { get; set; }
            public int permission { get; set; }
        }
    }

    public class CompanyAssets
    {
        public int companyId { get; set; }
    }

    public class LDAP
    {
        /// <summary>
        /// LDAP is not a WacsBase, so its path is written out whole rather than built from the
        /// prefixes.
        /// </summary>
        public string StatusUri => "operations/ldap/status";
    }

    public class LDAPGroup { }
    public class EventAutoDelete { }
    public class GuardTourHistory { }
    public class AdditionalSetting { }
    public class DegradedModeOption { }
    public class IOLink { }
    public class FireGroup { }
    public class Interlock { }
}
