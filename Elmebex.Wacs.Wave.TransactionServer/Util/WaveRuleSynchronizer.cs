/*
 * Reconciles WAVE's event rules with the gateway's soft-trigger and generic-event rules, one kind
 * per public method, against a rule list that the caller fetched from WAVE beforehand. Each
 * gateway rule is matched to a WAVE rule by its stored WAVE id and rebuilt as the rule WAVE should
 * hold. It is saved only when Same finds a difference. A WAVE rule of that event type is removed
 * when its condition marks it as from WACS and no gateway rule holds its id. Save and Remove both
 * go through Record, so Results gathers one entry per attempted write, across both methods when
 * one instance runs both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Wave.Api;
using Elmebex.Wacs.Wave.Api.Model;
using Elmebex.Wacs.Wave.Api.Model.Wave;
using Newtonsoft.Json;

namespace Elmebex.Wacs.Wave.TransactionServer.Util
{
    /// <summary>
    /// Makes WAVE's event rules follow the gateway's soft-trigger and generic-event rules: a rule
    /// that WAVE lacks or that changed is saved, a WAVE rule of WACS whose gateway rule is gone is
    /// removed, and the WAVE ids go back to the gateway. Results holds one entry per change.
    /// </summary>
    internal class WaveRuleSynchronizer
    {
        private readonly IWaveConnection _wave;
        private readonly IWacsDataProvider _gateway;
        /// <summary>
        /// Base URL that each soft-trigger rule's HTTP action calls; the rule's own param is
        /// appended to it as a query string.
        /// </summary>
        private readonly string _listenerUrl;

        /// <summary>
        /// Filled only by Record; a rule that Same finds unchanged adds nothing, so an empty list
        /// after a run means no write was attempted.
        /// </summary>
        public List<SynchronizeWaveCommandResult> Results { get; } = new List<SynchronizeWaveCommandResult>();

        /// <param name="listenerUrl">The TS's soft-trigger listener, with the account WAVE calls it with.</param>
        public WaveRuleSynchronizer(IWaveConnection wave, IWacsDataProvider gateway, string listenerUrl)
        {
            _wave = wave;
            _gateway = gateway;
            _listenerUrl = listenerUrl;
        }

        public void SynchronizeSoftTriggers(List<WaveEventRule> waveRules)
        {
            // A null list from the gateway is treated as no rules, which makes every WACS-sourced
            // soft-trigger rule in WAVE an orphan below.
            var rules = _gateway.GetAllSoftTriggerDetail() ?? new List<SoftTriggerEventRule>();
            var mapped = new List<SoftTriggerEventRuleResult>();
            foreach (var rule in rules)
            {
                // A gateway rule with no WAVE id never matches, because WAVE rules with a null id
                // are skipped, so it is saved as a new rule.
                var existing = waveRules.Find(w => w.id != null && w.id == rule.waveId);
                // Passing existing?.id makes the save an update of that WAVE rule; with null, WAVE
                // assigns a new id. The param is escaped, so param "a b" gives listenerUrl +
                // "?param=a%20b".
                var wanted = NewRule(rule.name, WaveRestAPIConstant.EventType.SoftwareTriggerEvent, WaveRestAPIConstant.ActionType.ExecHttpRequestAction, existing?.id,
                    new SoftTriggerEventCondition { caption = rule.caption, description = rule.icon },
                    new SoftTriggerActionParam { url = _listenerUrl + "?param=" + Uri.EscapeDataString(rule.param ?? string.Empty) });
                // An unchanged rule produces neither a WAVE call nor a gateway mapping entry.
                if (existing != null && Same(existing, wanted)) continue;

                var result = Save(wanted, EventRuleEventType.SOFTTRIGGER_EVENT, rule.caption, existing != null);
                // wanted.id is read after Save. It holds WAVE's new id when the save succeeded,
                // the existing id when an update failed, and null when an add failed.
                mapped.Add(new SoftTriggerEventRuleResult
                {
                    ruleName = rule.name, type = result.Type, subType = result.SubType, isSuccess = result.IsSuccess,
                    wacsId = rule.id, waveId = wanted.id, existSaveIdWave = result.ExistSaveIdWave, operation = result.Operation
                });
            }
            // Orphans are judged against the gateway's WAVE ids as read before the loop, and
            // against the WAVE list fetched before any save, so a rule added in this run cannot be
            // removed in the same run.
            foreach (var orphan in Orphans(waveRules, WaveRestAPIConstant.EventType.SoftwareTriggerEvent, rules.Select(r => r.waveId)))
            {
                var result = Remove(orphan, EventRuleEventType.SOFTTRIGGER_EVENT);
                // A removed rule has no gateway id, so wacsId is left unset and existSaveIdWave is
                // true.
                mapped.Add(new SoftTriggerEventRuleResult
                {
                    ruleName = orphan.comment, type = result.Type, isSuccess = result.IsSuccess,
                    waveId = orphan.id, existSaveIdWave = true, operation = result.Operation
                });
            }
            // The gateway is called only when at least one save or remove was attempted, failed
            // ones included.
            if (mapped.Count > 0)
            {
                _gateway.UpdateMapperEventRules(mapped);
            }
        }

        public void SynchronizeGenericEvents(List<WaveEventRule> waveRules, string serverId)
        {
            // Only rules bound to this WAVE server are synced, and this filtered set is also the
            // only one whose WAVE ids keep a WAVE rule from removal below.
            var rules = (_gateway.GetGenericEventSelect() ?? new List<GenericEventRule>()).FindAll(r => r.serverWaveId == serverId);
            var saved = new List<GenericEventRule>();
            foreach (var rule in rules)
            {
                var existing = waveRules.Find(w => w.id != null && w.id == rule.waveId);
                // The source that WacsEventProcessor gives this device and code.
                var source = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", rule.sourceType, rule.siteId, rule.controllerId, rule.boardId, rule.index, (int)rule.eventCode);
                // The source string is the rule's only condition: with fields 1, 2, 3, 0 and 1 it
                // reads "1_2_3_0_1_" followed by the event code as an int. Action params are
                // empty, so only the name, action type and this string decide whether the rule
                // changed.
                var wanted = NewRule(rule.name, WaveRestAPIConstant.EventType.UserDefinedEvent, WaveAction(rule.actionType), existing?.id,
                    new EventCondition { resourceName = source }, new ActionParams());
                if (existing != null && Same(existing, wanted)) continue;

                // Only successful saves get their WAVE id written back. A failed save leaves the
                // gateway's waveId as it was, so the next run compares against the same state and
                // tries again.
                if (Save(wanted, EventRuleEventType.GENERIC_EVENT, rule.eventName, existing != null).IsSuccess)
                {
                    rule.waveId = wanted.id;
                    saved.Add(rule);
                }
            }
            var orphans = Orphans(waveRules, WaveRestAPIConstant.EventType.UserDefinedEvent, rules.Select(r => r.waveId));
            foreach (var orphan in orphans)
            {
                // Remove's result goes only into Results. The gateway's records for every orphan
                // are force-deleted below, whether or not WAVE confirmed the removal.
                Remove(orphan, EventRuleEventType.GENERIC_EVENT);
            }
            if (orphans.Count > 0)
            {
                _gateway.DeleteForceByWaveIds(orphans.Select(o => o.id).ToList());
            }
            if (saved.Count > 0)
            {
                // Runs after the orphan delete and writes the ids that Save placed on each rule.
                _gateway.UpdateWaveId(saved);
            }
        }

        /// <summary>
        /// Gives WAVE's camel-case spelling by lowering only the first character, so
        /// SoftwareTriggerEvent becomes "softwareTriggerEvent" and the rest keeps its case.
        /// </summary>
        private static string WaveName(Enum value)
        {
            var name = value.ToString();
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// Any action kind not listed here falls back to the diagnostics action.
        /// </summary>
        private static WaveRestAPIConstant.ActionType WaveAction(EventRuleActionType action)
        {
            switch (action)
            {
                case EventRuleActionType.ShowTextOverlay: return WaveRestAPIConstant.ActionType.showTextOverlayAction;
                case EventRuleActionType.Bookmark: return WaveRestAPIConstant.ActionType.bookmarkAction;
                case EventRuleActionType.DoHttpRequest: return WaveRestAPIConstant.ActionType.ExecHttpRequestAction;
                case EventRuleActionType.PushNotification: return WaveRestAPIConstant.ActionType.PushNotificationAction;
                default: return WaveRestAPIConstant.ActionType.diagnosticsAction;
            }
        }

        /// <summary>
        /// Builds the rule as WAVE should hold it: no event or action resources, an undefined event
        /// state, and condition and params stored as JSON text. The name goes into both comment and
        /// NameEventRule, and comment is the field that Same compares and Remove reports.
        /// </summary>
        private static WaveEventRule NewRule(string name, WaveRestAPIConstant.EventType eventType, WaveRestAPIConstant.ActionType actionType, string id, object condition, object actionParams)
        {
            return new WaveEventRule
            {
                id = id,
                eventType = WaveName(eventType),
                eventResourceIds = new List<string>(),
                eventCondition = JsonConvert.SerializeObject(condition),
                eventState = WaveName(WaveRestAPIConstant.EventState.Undefined),
                actionType = WaveName(actionType),
                actionResourceIds = new List<string>(),
                actionParams = JsonConvert.SerializeObject(actionParams),
                comment = name,
                NameEventRule = name
            };
        }

        /// <summary>
        /// Reads any rule's condition JSON into one shape that covers both soft-trigger and generic
        /// conditions; malformed JSON yields null instead of throwing.
        /// </summary>
        private static EventConditionResponse Condition(WaveEventRule rule)
        {
            try
            {
                return JsonConvert.DeserializeObject<EventConditionResponse>(rule.eventCondition ?? string.Empty);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Compares what the gateway decides; WAVE's own fields and the condition's generated
        /// port id are left out.
        /// </summary>
        private static bool Same(WaveEventRule existing, WaveEventRule wanted)
        {
            // Name, types and action params are compared as exact strings, so JSON text that
            // differs even in spacing or key order counts as a change. A WAVE rule whose condition
            // cannot be read is never the same and is rewritten.
            var a = Condition(existing);
            var b = Condition(wanted);
            return existing.comment == wanted.comment && existing.eventType == wanted.eventType && existing.actionType == wanted.actionType
                && existing.actionParams == wanted.actionParams && a != null
                && a.caption == b.caption && a.description == b.description && a.resourceName == b.resourceName;
        }

        private static List<WaveEventRule> Orphans(List<WaveEventRule> waveRules, WaveRestAPIConstant.EventType eventType, IEnumerable<string> gatewayWaveIds)
        {
            // Gateway rules without a WAVE id are dropped from the kept set. A WAVE rule is an
            // orphan only if it has the given type, its id is not kept and its condition says it
            // came from WACS, so rules made in WAVE itself or with unreadable conditions stay.
            var kept = new HashSet<string>(gatewayWaveIds.Where(id => id != null));
            return waveRules.FindAll(w => w.eventType == WaveName(eventType) && !kept.Contains(w.id)
                && Condition(w)?.sourceSync == WaveRestAPIConstant.SourceSync.WACS);
        }

        /// <summary>
        /// Saves the rule in WAVE; a new rule gets the id that WAVE gives it.
        /// </summary>
        private SynchronizeWaveCommandResult Save(WaveEventRule rule, string type, string subType, bool existed)
        {
            var response = _wave.Execute<WaveTSSynchronizeWaveResponse>(WaveRestAPIConstant.Resource.SaveEventRule, rule, WaveRestAPIConstant.Method.POST);
            // A save counts only when WAVE returns a non-empty id that is not the error marker; a
            // null response counts as a failure.
            var saved = !string.IsNullOrEmpty(response?.id) && response.id != Wave.Api.Model.Common.EventRule.IdError;
            if (saved)
            {
                // Writing the id into the passed rule is how callers learn a new rule's id.
                rule.id = response.id;
            }
            return Record(rule.comment, type, subType, existed ? EventRuleOperation.Update : EventRuleOperation.Add, saved, existed);
        }

        private SynchronizeWaveCommandResult Remove(WaveEventRule rule, string type)
        {
            var response = _wave.Execute<WaveTSSynchronizeWaveResponse>(WaveRestAPIConstant.Resource.RemoveEventRule, new EventRuleResponse { id = rule.id }, WaveRestAPIConstant.Method.POST);
            // A removal counts only when WAVE answers with no errorId and an error that is absent
            // or "0".
            var removed = response != null && string.IsNullOrEmpty(response.errorId) && (response.error == null || response.error == "0");
            var condition = Condition(rule);
            // The subtype is the soft trigger's caption or, for generic rules, which have no
            // caption, the source string.
            return Record(rule.comment, type, condition?.caption ?? condition?.resourceName, EventRuleOperation.Delete, removed, true);
        }

        private SynchronizeWaveCommandResult Record(string name, string type, string subType, EventRuleOperation operation, bool success, bool existed)
        {
            var result = new SynchronizeWaveCommandResult
            {
                RuleName = name, Type = type, SubType = subType, Operation = operation.ToString(), IsSuccess = success, ExistSaveIdWave = existed
            };
            // Every save and remove lands here, so Results keeps them in call order.
            Results.Add(result);
            return result;
        }
    }
}
