/*
 * Exercises CustomTriggerHelper end to end against an in-memory CustomTriggerService, which the
 * class starts itself and reaches through the helper's named pipe. Triggers stay in that shared
 * service for the whole run unless a test stops them, so each test uses its own trigger IDs. Two
 * tests need no service: one checks how requests serialise, and the other checks how
 * UtilHelper.GenerateException maps error numbers to codes and messages.
 */
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.JsonObjects;
using Ixvevo.Bridge.Client.Utils;
using Ixvevo.Bridge.Logging;
using Ixvevo.Bridge.Stubs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using Xunit;

// A Stop with no trigger ID stops every trigger of the shared stand-in, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Tests
{
    /// <summary>
    /// Runs CustomTriggerHelper's calls against the stand-in service, which these tests start themselves.
    /// </summary>
    public class CustomTriggerHelperTests
    {
        static CustomTriggerHelperTests()
        {
            // ServeAsync creates its first pipe before its first await, so the endpoint already
            // exists when this discarded task returns, and the task keeps serving in the
            // background for every test.
            _ = new CustomTriggerService().ServeAsync();
        }

        [Fact]
        public async Task Start_ReturnsSuccess_AndASecondStartOfTheSameIdReturnsAlreadyStarted()
        {
            Assert.Equal(BiosEventCustomTriggerResults.Success, await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("start", 3));
            // The service checks for an existing trigger before anything else, so the repeated
            // Start returns a result code, not an exception.
            Assert.Equal(BiosEventCustomTriggerResults.SameTriggerIdHasAlreadyStartedCustomTrigger, await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("start", 3));
        }

        [Fact]
        public async Task Raise_ReturnsTheWatchedEventId()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("raise", 11);
            Assert.Equal(11u, await CustomTriggerHelper.RaiseCustomEventTriggerAsync("raise"));
        }

        [Fact]
        public async Task QueryBiosEventData_IsOneOnlyOnceAnEventWasRaised()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("data", 4);
            Assert.Equal(0u, await CustomTriggerHelper.QueryBiosEventDataAsync("data"));
            await CustomTriggerHelper.RaiseCustomEventTriggerAsync("data");
            Assert.Equal(1u, await CustomTriggerHelper.QueryBiosEventDataAsync("data"));
        }

        [Fact]
        public async Task QueryBiosEventId_ReturnsTheRaisedEventId()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("id", 9);
            await CustomTriggerHelper.RaiseCustomEventTriggerAsync("id");
            // QueryBiosEventId answers with the last event raised, which here is the watched ID 9.
            Assert.Equal(9u, await CustomTriggerHelper.QueryBiosEventIdAsync("id"));
        }

        [Fact]
        public async Task QueryBiosEventId_OfAnIdNeverStarted_ThrowsTheNotStartedMessage()
        {
            // The service replies with only the low 8 bits of the error code, and
            // GenerateException ORs them back into 0xA0040000. HResult therefore equals the full
            // constant, and the message comes from the error table.
            Exception ex = await Assert.ThrowsAsync<Exception>(() => CustomTriggerHelper.QueryBiosEventIdAsync("never"));
            Assert.Equal("Specified trigger id has not started custom trigger error", ex.Message);
            Assert.Equal(CustomTriggerServiceErrors.SpecifiedTriggerIdHasNotStartedCustomTriggerError, ex.HResult);
        }

        [Fact]
        public async Task GetTriggerIdInformation_ListsTheRaisedEvents()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("info", 6);
            await CustomTriggerHelper.RaiseCustomEventTriggerAsync("info");
            await CustomTriggerHelper.RaiseCustomEventTriggerAsync("info");
            JObject info = await CustomTriggerHelper.GetTriggerIdInformationAsync("info");
            // Each Raise appends the watched ID, so two raises of 6 give a count of 2 and the list
            // [6,6]; Formatting.None keeps the compared text free of whitespace.
            Assert.Equal("{\"total_count\":2,\"event\":[6,6]}", info.ToString(Formatting.None));
        }

        [Fact]
        public async Task Stop_StopsAStartedId_AndReportsAnIdNeverStarted()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("stop", 2);
            Assert.Equal(BiosEventCustomTriggerResults.Success, await CustomTriggerHelper.StopBiosEventCustomTriggerAsync("stop"));
            // The second Stop finds nothing to remove and returns a result code with status 0, so
            // no exception is thrown.
            Assert.Equal(BiosEventCustomTriggerResults.SpecifiedTriggerIdHasNotStartedCustomTrigger, await CustomTriggerHelper.StopBiosEventCustomTriggerAsync("stop"));
        }

        [Fact]
        public async Task StopWithNoId_StopsEveryTrigger()
        {
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("all-a", 1);
            await CustomTriggerHelper.StartBiosEventCustomTriggerAsync("all-b", 2);
            // A Stop without a trigger ID makes the service clear its whole table, so both IDs
            // then fail as not started.
            Assert.Equal(BiosEventCustomTriggerResults.Success, await CustomTriggerHelper.StopBiosEventCustomTriggerAsync());
            foreach (string triggerId in new[] { "all-a", "all-b" })
            {
                Exception ex = await Assert.ThrowsAsync<Exception>(() => CustomTriggerHelper.QueryBiosEventDataAsync(triggerId));
                Assert.Equal("Specified trigger id has not started custom trigger error", ex.Message);
            }
        }

        [Fact]
        public async Task RaiseAndStart_RefuseANullOrEmptyTriggerIdBeforeAnyRpc()
        {
            Exception raise = await Assert.ThrowsAsync<Exception>(() => CustomTriggerHelper.RaiseCustomEventTriggerAsync(null));
            Exception start = await Assert.ThrowsAsync<Exception>(() => CustomTriggerHelper.StartBiosEventCustomTriggerAsync("", 1));
            // The helper reports a bad trigger ID as a plain Exception whose InnerException is the
            // ArgumentNullException, for the empty string as well as for null.
            Assert.IsType<ArgumentNullException>(raise.InnerException);
            Assert.IsType<ArgumentNullException>(start.InnerException);
        }

        [Fact]
        public void Requests_SerialiseToTheConstantsKeys_AndStopSendsEmptyAsNull()
        {
            // Keys come from Constants and appear in property order, trigger ID first, with no
            // whitespace.
            Assert.Equal("{\"" + Constants.triggerIdJsonName + "\":\"t\",\"" + Constants.eventIdJsonName + "\":7}", JsonConvert.SerializeObject(new StartBiosEventCustomTriggerRequest("t", 7)));
            // An empty ID serialises as null, the value the service's Stop reads as a request to
            // stop every trigger.
            Assert.Equal("{\"" + Constants.triggerIdJsonName + "\":null}", JsonConvert.SerializeObject(new StopBiosEventCustomTriggerRequest("")));
        }

        [Fact]
        public void GenerateException_UsesTheTableMessageForAServiceErrorNumber_ElseTheGivenMessage()
        {
            UtilHelper util = new UtilHelper(SystemInformationEventSource.Log, CustomTriggerServiceErrors.ErrorMessages);
            Exception inner = new InvalidOperationException();
            // Subcode 5 becomes 0xA0040000 | 5, the code asserted equal to FailedToParseJsonError,
            // so that code's table message replaces "given" and the inner exception is kept.
            Exception mapped = util.GenerateException("Test", "given", inner, 5, EventLevel.Error);
            Assert.Equal(CustomTriggerServiceErrors.ErrorMessages[CustomTriggerServiceErrors.FailedToParseJsonError], mapped.Message);
            Assert.Equal(CustomTriggerServiceErrors.FailedToParseJsonError, mapped.HResult);
            Assert.Same(inner, mapped.InnerException);
            // Subcode 0 yields the bare mask, which has no table entry, so the caller's message is
            // used.
            Assert.Equal("given", util.GenerateException("Test", "given", null, 0, EventLevel.Warning).Message);
        }
    }
}
