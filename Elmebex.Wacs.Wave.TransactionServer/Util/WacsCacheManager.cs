/*
 * Keeps the gateway's lists in memory, each fetched from IWacsDataProvider the first time its type
 * is asked for, and answers device, person and place lookups by linear search over them. A device
 * on a site is found in steps: the controller by siteId, then the board by controller id and
 * hardware number, then the door or lift by board id and index; each step gives null when the one
 * before found nothing. Visitors are fetched one person at a time and cached by psnId. ResetCache
 * empties both caches, so the next lookups read fresh data.
 */
using System;
using System.Collections.Generic;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.Events;

namespace Elmebex.Wacs.Wave.TransactionServer.Util
{
    /// <summary>
    /// Reads each kind of gateway data once, on first use, and keeps it until ResetCache.
    /// </summary>
    internal class WacsCacheManager : IWacsCacheManager
    {
        private readonly IWacsDataProvider _dataProvider;
        /// <summary>
        /// Maps each element type to its List&lt;T&gt;; All&lt;T&gt; is the only writer and casts
        /// the list back on read.
        /// </summary>
        private readonly Dictionary<Type, object> _lists = new Dictionary<Type, object>();
        private readonly Dictionary<int, Visitor> _visitors = new Dictionary<int, Visitor>();

        public WacsCacheManager(IWacsDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        private List<T> All<T>() where T : WacsBase, new()
        {
            // Concurrent first calls fetch a type only once; the fetch runs inside the lock, so
            // lookups of other types wait for it too.
            lock (_lists)
            {
                if (!_lists.TryGetValue(typeof(T), out var list))
                {
                    // A null from the provider is cached as an empty list, so it is not fetched
                    // again until ResetCache.
                    list = _dataProvider.GetAll<T>() ?? new List<T>();
                    _lists[typeof(T)] = list;
                }
                return (List<T>)list;
            }
        }

        /// <summary>
        /// The first controller with this siteId; Find gives null when none matches.
        /// </summary>
        public Controller GetController(int siteId) => All<Controller>().Find(c => c.siteId == siteId);

        public Board GetBoard(int siteId, int boardHardwareId)
        {
            var controller = GetController(siteId);
            // For site 3 and board 2, the controller of site 3, say id 7, is found first, then the
            // board with controllerId 7 and hardwareId 2.
            return controller == null ? null : All<Board>().Find(b => b.controllerId == controller.id && b.hardwareId == boardHardwareId);
        }

        public Door GetDoor(int siteId, int boardHardwareId, int hardwareIndex)
        {
            var board = GetBoard(siteId, boardHardwareId);
            return board == null ? null : All<Door>().Find(d => d.boardId == board.id && d.hardwareId == hardwareIndex);
        }

        public Lift GetElevator(int siteId, int boardHardwareId, int hardwareIndex)
        {
            var board = GetBoard(siteId, boardHardwareId);
            return board == null ? null : All<Lift>().Find(l => l.boardId == board.id && l.hardwareId == hardwareIndex);
        }

        /// <summary>
        /// Takes a board's id, not its hardware number, so unlike GetDoor the caller must have
        /// found the board already.
        /// </summary>
        public Input GetInput(int boardId, int hardwareIndex) => All<Input>().Find(i => i.boardId == boardId && i.hardwareId == hardwareIndex);

        public Output GetOutput(int boardId, int hardwareIndex) => All<Output>().Find(o => o.boardId == boardId && o.hardwareId == hardwareIndex);

        public CardHolderCard GetCardHolderCard(string cardNumber) => All<CardHolderCard>().Find(c => c.cardNumber == cardNumber);

        public CardHolder GetCardHolder(int psnId) => All<CardHolder>().Find(h => h.id == psnId);

        public Visitor GetVisitorByPsnId(int psnId)
        {
            lock (_visitors)
            {
                if (!_visitors.TryGetValue(psnId, out var visitor))
                {
                    visitor = _dataProvider.GetVisitorByPsnId(psnId);
                    // A null visitor is cached too, so an unknown psnId is asked for only once
                    // until ResetCache.
                    _visitors[psnId] = visitor;
                }
                return visitor;
            }
        }

        public string GetCompanyName(int companyId) => All<Company>().Find(c => c.id == companyId)?.name;

        /// <summary>
        /// "Building Floor", from the floor's id.
        /// </summary>
        public string GetLocationName(int buildingFloorId)
        {
            var floor = All<BuildingFloor>().Find(f => f.id == buildingFloorId);
            // Building "North" and floor "2F" give "North 2F"; when the building name is missing,
            // the trim leaves just "2F".
            return floor == null ? null : (GetBuildingName(floor.bldId) + " " + floor.name).Trim();
        }

        public string GetBuildingName(int buildingId) => All<Building>().Find(b => b.id == buildingId)?.name;

        public string GetEventName(WacsEventCode eventCode) => All<EventCodeName>().Find(e => e.eventCode == eventCode)?.name;

        public void ResetCache()
        {
            // Each cache is cleared under its own lock; lists already handed to callers are left
            // as they are.
            lock (_lists) _lists.Clear();
            lock (_visitors) _visitors.Clear();
        }
    }
}
