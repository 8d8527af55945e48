/*
 * Tests SynchronizeTSCommand, which copies the gateway's event rules to the rule store reached
 * through WaveRestClient. Before ConnectWaveTS, a sync fails and reports nothing. After
 * connecting, the first full sync adds the test's own soft trigger, and every gateway soft trigger
 * and generic event gets the id of an existing rule there as its waveId. A second sync reports
 * nothing and adds no rules. A rename or delete on the gateway shows up on the next soft-trigger
 * sync as an Update or Delete result. The checks read the rules directly through WaveRestClient
 * and parse their JSON fields to check event type, action type and parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elmebex.Wacs.Api;
using Elmebex.Wacs.Api.Model;
using Elmebex.Wacs.Api.Model.Events;
using Elmebex.Wacs.Common.Logger;
using Elmebex.Wacs.Wave.Api;
using Elmebex.Wacs.Wave.Api.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// SynchronizeWaveTS against the gateway and WAVE stand-ins. The test adds, renames and deletes
    /// a soft-trigger rule of its own on the gateway, leaving the others as they are.
    /// </summary>
    public class SynchronizeTests
    {
        /// <summary>
        /// Builds a sync command for one data type.
        /// </summary>
        private static SynchronizeTSCommand Sync(SynchWaveDataType type) => new SynchronizeTSCommand { SyncType = type };

        [Fact]
        public void SyncBeforeConnectChangesNothing()
        {
            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                // No ConnectWaveTS has been sent, so the sync fails, is reported as not connected,
                // and lists no results.
                var response = sender.Send<SynchronizeTSCommandResponse>(Sync(SynchWaveDataType.All));
                Assert.False(response.Success);
                Assert.False(response.IsWaveConnected);
                Assert.Empty(response.SyncResults);
                Assert.Equal(WacsCommandResult.Failed, response.Result);
            }
        }

        [Fact]
        public void GatewayRulesBecomeWaveRulesAndFollowTheirChanges()
        {
            var gateway = new WacsRestClient("127.0.0.1", 8080);
            Assert.Equal(AuthResponseCode.Success, gateway.Login(TransactionServer.LoginId, TransactionServer.Password));
            var wave = new WaveRestClient("127.0.0.1", 7001, "admin", "wave-secret", new ConsoleLogger());
            Assert.True(wave.Connect());
            Func<List<WaveEventRule>> waveRules = () => wave.Execute<List<WaveEventRule>>(WaveRestAPIConstant.Resource.GetEventRule, null, WaveRestAPIConstant.Method.GET);
            // The N format gives the Guid as 32 hex digits with no dashes, so each run's param is
            // unique.
            var param = "sync-" + Guid.NewGuid().ToString("N");
            var rule = gateway.CreateSoftTrigger(new SoftTriggerEventRule { name = "Sync test", param = param, caption = "Sync test", icon = "_bell_on" });

            using (new TransactionServer())
            using (var sender = new CommandSender())
            {
                var connected = sender.Send<ConnectWaveTSCommandResponse>(CommandSender.Connect());

                // Only this test's rule is asserted as an Add; other results in the list are not
                // checked.
                var first = sender.Send<SynchronizeTSCommandResponse>(Sync(SynchWaveDataType.All));
                Assert.True(first.Success);
                Assert.True(first.IsWaveConnected);
                var added = Assert.Single(first.SyncResults, r => r.RuleName == "Sync test");
                Assert.Equal(("Add", EventRuleEventType.SOFTTRIGGER_EVENT), (added.Operation, added.Type));

                // Every gateway rule now has the id of a WAVE rule.
                var rules = waveRules();
                var softTriggers = gateway.GetAllSoftTriggerDetail();
                var genericEvents = gateway.GetGenericEventSelect();
                // Every waveId from both gateway lists must match the id of a rule read back
                // through WaveRestClient.
                Assert.All(softTriggers.Select(r => r.waveId).Concat(genericEvents.Select(r => r.waveId)), id => Assert.Contains(rules, w => w.id == id));

                var softTrigger = rules.Single(w => w.id == softTriggers.Single(r => r.id == rule.id).waveId);
                Assert.Equal(("softwareTriggerEvent", "execHttpRequestAction"), (softTrigger.eventType, softTrigger.actionType));
                // The URL holds the caller account, the TS address reported by the connect
                // response, port 8088 and this rule's param, which is the request the soft-trigger
                // listener serves.
                Assert.Equal($"https://wave-caller:caller-secret@{connected.WaveTSServerIP}:8088/?param={param}", (string)JObject.Parse(softTrigger.actionParams)["url"]);
                Assert.Equal("Sync test", (string)JObject.Parse(softTrigger.eventCondition)["caption"]);

                var smoke = rules.Single(w => w.id == genericEvents.Single(r => r.name == "Smoke alarm").waveId);
                Assert.Equal(("userDefinedEvent", "pushNotificationAction"), (smoke.eventType, smoke.actionType));
                // The resourceName ends with the integer value of InputPointAlarmOccured.
                Assert.Equal($"I_3_11_22_2_{(int)WacsEventCode.InputPointAlarmOccured}", (string)JObject.Parse(smoke.eventCondition)["resourceName"]);

                var second = sender.Send<SynchronizeTSCommandResponse>(Sync(SynchWaveDataType.All));
                Assert.True(second.Success);
                // Nothing changed, so there are no results and the rule count is the same: a
                // repeated sync makes no duplicates.
                Assert.Empty(second.SyncResults);
                Assert.Equal(rules.Count, waveRules().Count);

                // Reads the rule again so the update works on the gateway's current copy.
                rule = gateway.GetAllSoftTriggerDetail().Single(r => r.id == rule.id);
                rule.name = "Sync test renamed";
                gateway.Update(rule);
                // A soft-trigger-only sync reports the rename as a single Update, and the matching
                // rule's comment takes the new name.
                var renamed = Assert.Single(sender.Send<SynchronizeTSCommandResponse>(Sync(SynchWaveDataType.SoftTrigger)).SyncResults);
                Assert.Equal(("Update", "Sync test renamed", true), (renamed.Operation, renamed.RuleName, renamed.IsSuccess));
                Assert.Equal("Sync test renamed", waveRules().Single(w => w.id == softTrigger.id).comment);

                gateway.DeleteEventRules(new List<int> { rule.id });
                var deleted = Assert.Single(sender.Send<SynchronizeTSCommandResponse>(Sync(SynchWaveDataType.SoftTrigger)).SyncResults);
                Assert.Equal(("Delete", true), (deleted.Operation, deleted.IsSuccess));
                Assert.DoesNotContain(waveRules(), w => w.id == softTrigger.id);
                // The delete removes exactly one rule, the one whose id was taken earlier.
                Assert.Equal(rules.Count - 1, waveRules().Count);
            }
        }
    }
}
