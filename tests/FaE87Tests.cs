/*
 * Tests drive the E87 carrier and load-port model and the E90 substrate model from both ends. Host
 * messages are built as SECS items and sent through _host.HostSend. Equipment happenings are
 * injected through _fa's Eqp_Note* calls or by direct calls on carrier objects. Results are
 * checked two ways: Wait and WaitState poll live object state, and Event scans the host inbox for
 * S6F11 reports sent after a mark, which is the inbox length taken before the action. The
 * FAJobController singleton and the inbox persist across tests, so each test takes its mark before
 * the step whose reports it checks; xUnit's shared collection keeps these tests from running in
 * parallel with the other FA tests.
 */
using System;
using System.Linq;
using System.Threading;
using FabConnect.SecsGemInterface.Application;
using FabConnect.SecsGemInterface.Common;
using FACore.E87FA;
using FACore.E90;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E90FA;
using MIDEVO.Framework.FA.Core.FAControl;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// E87 load ports and carriers and E90 substrate tracking as the start joins them: the host
    /// played through the SECS/GEM driver stand-in, the equipment through FAJobController's
    /// Eqp_Note* calls. The tests use load port LP2 and leave it in service, manual and empty.
    /// </summary>
    [Collection("FA")]
    public class FaE87Tests : IDisposable
    {
        /// <summary>
        /// The PTN sent in every S3 carrier action and the port argument of every Eqp_Note call.
        /// The operation names, the tag LOCID, the polled data names and Event's default PortID
        /// value spell the port out literally as LP2 or "2", so they must change together with this
        /// constant.
        /// </summary>
        private const int Port = 2;
        /// <summary>
        /// Captured once per test from EquipmentController.Current. HostSend plays the host's side
        /// of a transaction, and HostInbox returns the messages the equipment has sent to the host;
        /// Mark and Event read that inbox.
        /// </summary>
        private readonly EquipmentController _host;
        /// <summary>
        /// A process-wide instance shared with every other test in the collection. Carriers, ports
        /// and substrates left by one test are visible to the next, which is why Dispose puts the
        /// port back in a known state.
        /// </summary>
        private readonly FAJobController _fa = Singleton<FAJobController>.Instance;

        public FaE87Tests()
        {
            // Runs before EquipmentController.Current is read, so _host is taken from the started
            // runtime.
            Rt.Started();
            _host = EquipmentController.Current;
            // From the host side, S1F13 with an empty list and then S1F17 establish communication
            // and ask the equipment to go online. Their replies are not checked; the ControlStatus
            // poll below is the check.
            Send(1, 13, b => b.AddList());
            Send(1, 17, b => { });
            // Requests remote control through the operation layer, then polls until the data
            // center reports Remote, so no test starts before the switch has taken effect.
            OP.DoOperation("FACommand", "FARemote");
            Wait(() => (string)DATA.Poll("System.ControlStatus") == "Remote");
            // A port left out of service by an earlier failure makes this wait's assertion fail
            // here in the constructor, not in the test body.
            WaitState(LPTransferState.IN_SERVICE);
        }

        /// <summary>
        /// Fetched from the controller on every read rather than cached, so the lambdas passed to
        /// Wait see whatever port object the controller currently holds.
        /// </summary>
        private FaLoadPort Lp
        {
            get { return _fa.GetLoadPort(Port); }
        }

        /// <summary>
        /// Back in service, manual and empty; the reports of that are sent before the next test's
        /// mark.
        /// </summary>
        public void Dispose()
        {
            // Taken first so the closing Event matches the LPT_OtoI of this reset and not one a
            // test produced earlier.
            int mark = Mark();
            // A carrier still on the port is removed through the same equipment report the tests
            // use, so the model itself ends the port's association.
            if (Lp.CurrentCarrier != null)
                _fa.Eqp_NoteCarrierRemoved(Port, true);
            // The out-of-service and in-service round trip is what produces the LPT_OtoI report
            // awaited at the end. The access mode is switched to manual while the port is out of
            // service.
            OP.DoOperation("LP2.SetOutService");
            WaitState(LPTransferState.OUT_OF_SERVICE);
            OP.DoOperation("LP2.SetManual");
            OP.DoOperation("LP2.SetInService");
            WaitState(LPTransferState.IN_SERVICE);
            // Access mode and association are polled because they may settle after the service
            // change returns. NOT_ASSOCAITED is the enum member's own spelling.
            Wait(() => Lp.CurrentAccessMode == AccessMode.Manual && Lp.CurrentAssociationState == LPAssociationState.NOT_ASSOCAITED);
            // Deletes only substrates whose ID begins with E90-, which covers every ID the
            // substrate tests create; substrates under other IDs are left alone.
            foreach (var substrate in _fa.GetAllSubstrates().Where(s => s.SubstrateID.StartsWith("E90-")))
                _fa.Eqp_NoteDeleteSubstrateObject(substrate.SubstrateID);
            // Event throws TimeoutException after about ten seconds of polling, so a reset that
            // never reaches in-service fails the test from Dispose.
            Event(mark, "LPT_OtoI");
        }

        [Fact]
        public void LoadPortTransferAccessModeAndServiceChangesReachTheHost()
        {
            // Every transfer report of the cycle below is looked up from this mark afterwards.
            // Event rescans the whole range each time, so the checks prove that each report
            // arrived but not the order they arrived in.
            int mark = Mark();
            // The second argument picks the direction: false makes the port ready to load, and
            // true (further down) ready to unload. After an unload completes, the port returns to
            // READY_TO_LOAD with no further notice. After a load completes, the equipment must
            // announce that it is ready to unload.
            _fa.Eqp_NoteLoadPortTransferReady(Port, false);
            WaitState(LPTransferState.READY_TO_LOAD);
            _fa.Eqp_NoteLoadPortE84LoadStart(Port);
            WaitState(LPTransferState.TRANSFER_BLOCKED);
            _fa.Eqp_NoteLoadPortE84LoadComplete(Port);
            _fa.Eqp_NoteLoadPortTransferReady(Port, true);
            WaitState(LPTransferState.READY_TO_UNLOAD);
            _fa.Eqp_NoteLoadPortE84UnloadStart(Port);
            WaitState(LPTransferState.TRANSFER_BLOCKED);
            _fa.Eqp_NoteLoadPortE84UnloadComplete(Port);
            WaitState(LPTransferState.READY_TO_LOAD);
            // Access and service changes go through the operation layer. Each DoOperation must
            // return true, and the model state is then polled because it may settle after the call
            // returns.
            Assert.True(OP.DoOperation("LP2.SetAMHS"));
            Wait(() => Lp.CurrentAccessMode == AccessMode.Auto);
            Assert.True(OP.DoOperation("LP2.SetManual"));
            Wait(() => Lp.CurrentAccessMode == AccessMode.Manual);
            Assert.True(OP.DoOperation("LP2.SetOutService"));
            WaitState(LPTransferState.OUT_OF_SERVICE);
            Assert.True(OP.DoOperation("LP2.SetInService"));
            WaitState(LPTransferState.IN_SERVICE);

            // Event throws on the first name that never arrives, so a missing transition fails
            // with that name in the TimeoutException message.
            foreach (string name in new[] { "LPT_ItoTR", "LPT_TRtoRTL", "LPT_RTLtoTB", "LPT_TBtoRTU", "LPT_RTUtoTB", "LPT_TBtoRTL", "LPT_ItoO", "LPT_OtoI" })
                Event(mark, name);
            // AccessMode is compared as text: the change made by SetAMHS reports "2", and the
            // change back by SetManual reports "1".
            Assert.Equal("2", Value(Event(mark, "AM_MtoA"), "AccessMode"));
            Assert.Equal("1", Value(Event(mark, "AM_AtoM"), "AccessMode"));
            // PortTransferState is reported as the enum's integer written in decimal, so the
            // expected text is built from READY_TO_LOAD rather than written as a literal.
            Assert.Equal(((int)LPTransferState.READY_TO_LOAD).ToString(), Value(Event(mark, "LPT_TBtoRTL"), "PortTransferState"));
        }

        [Fact]
        public void CarrierArrivesIsVerifiedByTheHostMappedAccessedReleasedAndRemoved()
        {
            const string id = "E87-A1";
            // Arrive leaves the carrier placed, its ID read and waiting for the host. It returns
            // the mark taken just before placement, so the association and ID reports below are
            // searched from there.
            int mark = Arrive(id);
            // The association report is matched by the default PortID key; its
            // PortAssociationState is expected to read "2".
            Assert.Equal("2", Value(Event(mark, "LPCA_NAtoA"), "PortAssociationState"));
            // ID reports are matched by the carrier rather than the port, so the key is switched
            // to CarrierID.
            Event(mark, "CID_NtoWFH", "CarrierID", id);

            // A CAACK of 0 is the plain acknowledgement. CarrierAction returns the reply's top
            // list, so [0] is CAACK.
            Assert.Equal(0, CarrierAction("ProceedWithCarrier", id)[0].ToInt());
            Event(mark, "CID_WFHtoIVO", "CarrierID", id);
            // With this map string, the map read after ID verification goes straight to verified.
            // The report echoes the map exactly as the equipment supplied it.
            _fa.Eqp_NoteCarrierSlotMapRead(Port, "3311111111111111111111111", id);
            Assert.Equal("3311111111111111111111111", Value(Event(mark, "CSM_SMNRtoSMVO", "CarrierID", id), "SlotMap"));

            // Verified and mapped: a proceed with another ID is refused and changes nothing.
            FACarrier carrier = _fa.GetCarrier(id);
            // A proceed naming a different ID is refused with CAACK 5. The checks that follow show
            // that the port's carrier keeps its ID and that no carrier was created under the new
            // ID.
            Assert.Equal(5, CarrierAction("ProceedWithCarrier", "E87-A9")[0].ToInt());
            Assert.Equal(id, carrier.CarrierID);
            Assert.Null(_fa.GetCarrier("E87-A9"));
            // Built by hand rather than through CarrierAction, because PTN must be 9, a port that
            // does not exist, and CarrierAction sends Port each time. The reply pairs
            // Invalid_data_or_argument with Unknown_object_instance as the first error's code,
            // read at [1][0][0].
            var unknown = Send(3, 17, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                b[0].Add("CARRIERACTION", "ProceedWithCarrier", SECsFormat.ASCII);
                b[0].Add("CARRIERSPEC", "E87-A9", SECsFormat.ASCII);
                b[0].Add("PTN", (byte)9, SECsFormat.UInt1);
                b[0].AddList();
            }).DataItem[0];
            Assert.Equal((int)CMAcknowledge.Invalid_data_or_argument, unknown[0].ToInt());
            Assert.Equal((int)ErrorCode.Unknown_object_instance, unknown[1][0][0].ToInt());
            // Access is then driven on the carrier object as the equipment would do it: started,
            // then completed. Each call returns true and produces its CA report.
            Assert.True(carrier.IsAllVerificationOK);
            Assert.True(carrier.AccessStarted());
            Event(mark, "CA_NAtoIA", "CarrierID", id);
            Assert.True(carrier.AccessCompleted());
            Event(mark, "CA_IAtoCC", "CarrierID", id);
            // Release after access has completed is acknowledged with 0.
            Assert.Equal(0, CarrierAction("CarrierRelease", id)[0].ToInt());

            // Moving the carrier to the internal location LP2Stage yields a CR_ARRIVE. The extra
            // predicate picks the report whose LocationID is LP2Stage, skipping any other
            // CR_ARRIVE for the same carrier since the mark.
            _fa.Eqp_NoteCarrierInternalLocationChange(id, "LP2Stage");
            Assert.Equal("LP2Stage", Value(Event(mark, "CR_ARRIVE", "CarrierID", id, m => Value(m, "LocationID") == "LP2Stage"), "LocationID"));
            // Unloading starts from READY_TO_UNLOAD. A fresh mark then limits the removal checks
            // to reports sent after it.
            _fa.Eqp_NoteLoadPortTransferReady(Port, true);
            WaitState(LPTransferState.READY_TO_UNLOAD);
            mark = Mark();
            // Removal returns the port to READY_TO_LOAD and reports the removal and the end of
            // association. It also drops the carrier from both the port and the controller's
            // lookup.
            _fa.Eqp_NoteCarrierRemoved(Port, true);
            WaitState(LPTransferState.READY_TO_LOAD);
            Event(mark, "CR_REMOVE", "CarrierID", id);
            Event(mark, "LPCA_AtoNA");
            Assert.Null(Lp.CurrentCarrier);
            Assert.Null(_fa.GetCarrier(id));
        }

        [Fact]
        public void SlotMapTheEquipmentRefusesWaitsForTheHostToProceedOrCancel()
        {
            // Two carriers use the same port in turn. The first has its held map accepted by the
            // host; the second has it cancelled.
            const string kept = "E87-S1", cancelled = "E87-S2";
            int mark = Arrive(kept);
            CarrierAction("ProceedWithCarrier", kept);
            // Waits for the ID verification caused by the proceed, so the map below is read with
            // the ID already verified.
            Wait(() => _fa.GetCarrier(kept).CarrierIdStatus == CarrierIDStatus.ID_VERIFICATION_OK);
            // With this map string, the model holds the map for the host (CSM_SMNRtoWFH) instead
            // of verifying it, unlike the map used in the arrival test.
            _fa.Eqp_NoteCarrierSlotMapRead(Port, "34", kept);
            Event(mark, "CSM_SMNRtoWFH", "CarrierID", kept);
            // A second ProceedWithCarrier now acts on the held map: it is acknowledged with 0 and
            // moves the map to verified.
            Assert.Equal(0, CarrierAction("ProceedWithCarrier", kept)[0].ToInt());
            Event(mark, "CSM_WFHtoSMVO", "CarrierID", kept);
            Wait(() => _fa.GetCarrier(kept).IsAllVerificationOK);
            // With both ID and map verified, a third proceed is refused with
            // Rejected_invalid_state and Action_can_not_be_performed_now.
            var refused = CarrierAction("ProceedWithCarrier", kept);
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, refused[0].ToInt());
            Assert.Equal((int)ErrorCode.Action_can_not_be_performed_now, refused[1][0][0].ToInt());
            // The first carrier is removed and the port reaches READY_TO_LOAD before the second
            // carrier arrives.
            _fa.Eqp_NoteCarrierRemoved(Port, true);
            WaitState(LPTransferState.READY_TO_LOAD);

            mark = Arrive(cancelled);
            CarrierAction("ProceedWithCarrier", cancelled);
            Wait(() => _fa.GetCarrier(cancelled).CarrierIdStatus == CarrierIDStatus.ID_VERIFICATION_OK);
            _fa.Eqp_NoteCarrierSlotMapRead(Port, "5", cancelled);
            Event(mark, "CSM_SMNRtoWFH", "CarrierID", cancelled);
            // Cancelling while the map waits for the host sends it to verification failed. The
            // port then becomes READY_TO_UNLOAD without any equipment ready notice.
            Assert.Equal(0, CarrierAction("CancelCarrier", cancelled)[0].ToInt());
            Event(mark, "CSM_WFHtoSMVF", "CarrierID", cancelled);
            WaitState(LPTransferState.READY_TO_UNLOAD);

            // Mapped before its ID is read: the carrier is still the port's pseudo carrier.
            _fa.Eqp_NoteCarrierRemoved(Port, true);
            _fa.Eqp_NoteLoadPortTransferReady(Port, false);
            WaitState(LPTransferState.READY_TO_LOAD);
            mark = Mark();
            // Here the ID goes with the arrival itself and nothing waits for the host, so the map
            // read straight after is verified at once and reported under E87-S3.
            _fa.Eqp_NoteCarrierArrived(Port, "E87-S3");
            _fa.Eqp_NoteCarrierSlotMapRead(Port, "3311111111111111111111111", "E87-S3");
            Event(mark, "CSM_SMNRtoSMVO", "CarrierID", "E87-S3");
        }

        [Fact]
        public void CarrierInAccessCannotBeCancelledButCanAtThePortOnceStopped()
        {
            const string id = "E87-X1";
            int mark = Arrive(id);
            FACarrier carrier = _fa.GetCarrier(id);
            // AccessStarted is called on the carrier directly while its ID still waits for the
            // host; the test then polls until the access status reads IN_ACCESS.
            carrier.AccessStarted();
            Wait(() => carrier.CarrierAccessingStatus == AccessStatus.IN_ACCESS);

            // While the carrier is in access, CancelCarrier is refused with Rejected_invalid_state
            // and Action_can_not_be_performed_now, and CancelCarrierAtPort is refused with
            // Rejected_invalid_state too.
            var refused = CarrierAction("CancelCarrier", id);
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, refused[0].ToInt());
            Assert.Equal((int)ErrorCode.Action_can_not_be_performed_now, refused[1][0][0].ToInt());
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, CarrierAction("CancelCarrierAtPort", id)[0].ToInt());
            // No report marks a refusal, so a fixed pause gives any stray change time to show
            // before the ID status is checked as still waiting for the host.
            Thread.Sleep(300);
            Assert.Equal(CarrierIDStatus.ID_WAIT_FOR_HOST, carrier.CarrierIdStatus);

            // Once access is stopped, the same at-port cancel is acknowledged with 0 and is
            // followed by the CID_WFHtoIVF report.
            carrier.AccessStopped();
            Event(mark, "CA_IAtoCS", "CarrierID", id);
            Assert.Equal(0, CarrierAction("CancelCarrierAtPort", id)[0].ToInt());
            Event(mark, "CID_WFHtoIVF", "CarrierID", id);
        }

        [Fact]
        public void BindReservesAndAssociatesThePortAndCancelBindUndoesIt()
        {
            // The mark comes before the Bind, because Bind alone reserves and associates the port
            // without any carrier being placed.
            int mark = Mark();
            // The SlotMap property value is a nested list of two one-byte items. CarrierAction
            // adds a list value as it is, without wrapping it in a CPVAL item.
            var slotMap = new SECsDataItem(SECsFormat.List);
            slotMap.Add("", (byte)4, SECsFormat.UInt1);
            slotMap.Add("", (byte)2, SECsFormat.UInt1);
            // Bind with Capacity 2 is acknowledged as completing later by event. The reservation
            // report names the carrier, and the association state reads "2".
            Assert.Equal((int)CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
                CarrierAction("Bind", "E87-B1", ("Capacity", (byte)2), ("SlotMap", slotMap))[0].ToInt());
            Assert.Equal("E87-B1", Value(Event(mark, "LPR_NRtoR"), "CarrierID"));
            Assert.Equal("2", Value(Event(mark, "LPCA_NAtoA"), "PortAssociationState"));
            Event(mark, "CID_NtoINR", "CarrierID", "E87-B1");
            // The bound carrier takes its slot map from the property: two list items give a map of
            // length 2.
            Assert.Equal(2, Lp.CurrentCarrier.SlotMap.Length);
            // While the port is bound to E87-B1, both a Bind and a CancelBind naming another ID
            // are refused with Rejected_invalid_state.
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, CarrierAction("Bind", "E87-B2")[0].ToInt());
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, CarrierAction("CancelBind", "E87-B2")[0].ToInt());

            // CancelBind for the bound ID is acknowledged for later completion. The reservation
            // report then reads "0", the association ends, and the port holds no carrier and is
            // NOT_RESERVED.
            Assert.Equal((int)CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
                CarrierAction("CancelBind", "E87-B1")[0].ToInt());
            Assert.Equal("0", Value(Event(mark, "LPR_RtoNR"), "LoadPortReservationState"));
            Event(mark, "LPCA_AtoNA");
            Assert.Null(Lp.CurrentCarrier);
            Assert.Equal(LPReservationState.NOT_RESERVED, Lp.CurrentReserveState);
        }

        [Fact]
        public void BoundCarrierArrivesAndIsVerifiedByItsIdRead()
        {
            const string id = "E87-B3";
            int mark = Mark();
            // Bind without properties creates the carrier before any arrival. The reference is
            // kept so its identity can be checked after the ID read.
            CarrierAction("Bind", id);
            Event(mark, "CID_NtoINR", "CarrierID", id);
            FACarrier bound = Lp.CurrentCarrier;
            _fa.Eqp_NoteLoadPortTransferReady(Port, false);
            WaitState(LPTransferState.READY_TO_LOAD);
            // Arrival without an ID ends the reservation (LPR_RtoNR) but keeps the bound carrier.
            // Reading the matching ID then verifies it in one step, reported as CID_INRtoIVO_6.
            _fa.Eqp_NoteCarrierArrived(Port);
            Event(mark, "LPR_RtoNR");
            _fa.Eqp_NoteCarrierIdRead(Port, id);
            Event(mark, "CID_INRtoIVO_6", "CarrierID", id);
            // Assert.Same proves that the bound object itself was verified, rather than a new
            // carrier being made for the ID that was read.
            Assert.Same(bound, Lp.CurrentCarrier);
            Assert.Same(bound, _fa.GetCarrier(id));
        }

        [Fact]
        public void CarrierNotificationIsRefusedForAnIdInUseAndCancelledOnce()
        {
            const string id = "E87-N1";
            int mark = Mark();
            // CarrierNotification is acknowledged for later completion and reported with
            // CID_NtoINR for this ID.
            Assert.Equal((int)CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
                CarrierAction("CarrierNotification", id)[0].ToInt());
            Event(mark, "CID_NtoINR", "CarrierID", id);
            // A second notification for the same ID is refused as Invalid_command with
            // Object_identifier_in_use.
            var inUse = CarrierAction("CarrierNotification", id);
            Assert.Equal((int)CMAcknowledge.Invalid_command, inUse[0].ToInt());
            Assert.Equal((int)ErrorCode.Object_identifier_in_use, inUse[1][0][0].ToInt());

            // Cancelling clears the port's carrier. Cancelling again finds no such carrier and is
            // refused with Rejected_invalid_state and Unknown_object_instance.
            Assert.Equal((int)CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
                CarrierAction("CancelCarrierNotification", id)[0].ToInt());
            Assert.Null(Lp.CurrentCarrier);
            var unknown = CarrierAction("CancelCarrierNotification", id);
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, unknown[0].ToInt());
            Assert.Equal((int)ErrorCode.Unknown_object_instance, unknown[1][0][0].ToInt());
        }

        [Fact]
        public void CarrierIsRecreatedWhenReadyToUnloadAndGoesOutByItsTag()
        {
            const string id = "E87-R1";
            int mark = Arrive(id);
            // Writing the tag through S3F31 is acknowledged with 0, and the written ID becomes
            // visible as the polled LP2.CarrierID.
            Assert.Equal(0, Tag(31, id)[0].ToInt());
            Assert.Equal(id, DATA.Poll("LP2.CarrierID"));
            // Recreate is refused while the port is not ready to unload; the same request is
            // accepted after the ready-to-unload notice below.
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, CarrierAction("CarrierRecreate", id)[0].ToInt());

            _fa.Eqp_NoteLoadPortTransferReady(Port, true);
            WaitState(LPTransferState.READY_TO_UNLOAD);
            // The current carrier is kept so Assert.NotSame can show that the recreate replaced
            // the object. The LPCA_AtoA report is matched by CarrierID.
            FACarrier before = Lp.CurrentCarrier;
            Assert.Equal((int)CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
                CarrierAction("CarrierRecreate", id)[0].ToInt());
            Event(mark, "LPCA_AtoA", "CarrierID", id);
            Assert.NotSame(before, Lp.CurrentCarrier);

            // After release, CarrierOut naming an ID other than the port's carrier gets
            // Cannot_perform_now, and naming the carrier's own ID gets 0.
            Assert.Equal(0, CarrierAction("CarrierRelease", id)[0].ToInt());
            Assert.Equal((int)CMAcknowledge.Cannot_perform_now, CarrierAction("CarrierOut", "E87-R2")[0].ToInt());
            Assert.Equal(0, CarrierAction("CarrierOut", id)[0].ToInt());
            // An empty write clears the tag again, because the tag test expects a read of an empty
            // tag to fail.
            Tag(31, "");
        }

        [Fact]
        public void CarrierTagIsReadAndWrittenByTheLoadPort()
        {
            // A null data argument sends S3F29 without DATA. On an empty tag the reply is CAACK 1
            // with the reason text at [1].
            var empty = Tag(29, null);
            Assert.Equal(1, empty[0].ToInt());
            Assert.Equal("Carrier ID read failed", empty[1].ToString());

            // After a write, the read succeeds with CAACK 0 and returns the data at [2], after the
            // reason slot.
            Assert.Equal(0, Tag(31, "E87-T1")[0].ToInt());
            Assert.Equal("E87-T1", DATA.Poll("LP2.CarrierID"));
            var read = Tag(29, null);
            Assert.Equal(0, read[0].ToInt());
            Assert.Equal("E87-T1", read[2].ToString());
            // Cleared so that a later read of the tag starts from empty.
            Tag(31, "");
        }

        [Fact]
        public void PortActionsChangeAccessAndServiceAndAreRefusedWhereInvalid()
        {
            int mark = Mark();
            // ChangeAccess with AccessMode 1 produces AM_MtoA, and S3F27 with mode 0 produces
            // AM_AtoM. The S3F27 reply is read at [0][0], the same CAACK position as in S3F25's
            // reply.
            Assert.Equal(0, PortAction("ChangeAccess", Port, "AccessMode", 1)[0].ToInt());
            Event(mark, "AM_MtoA");
            Assert.Equal(0, Send(3, 27, b => AccessModes(b, 0, Port)).DataItem[0][0].ToInt());
            Event(mark, "AM_AtoM");
            // An access mode of 7 is refused as Invalid_data_or_argument.
            Assert.Equal((int)CMAcknowledge.Invalid_data_or_argument, Send(3, 27, b => AccessModes(b, 7, Port)).DataItem[0][0].ToInt());
            // ServiceStatus 0 takes the port out of service and 1 brings it back. The second
            // call's reply is not checked, only its report.
            Assert.Equal(0, PortAction("ChangeServiceStatus", Port, "ServiceStatus", 0)[0].ToInt());
            Event(mark, "LPT_ItoO");
            WaitState(LPTransferState.OUT_OF_SERVICE);
            PortAction("ChangeServiceStatus", Port, "ServiceStatus", 1);
            Event(mark, "LPT_OtoI");

            // Port 9 does not exist: the reply is Invalid_data_or_argument with
            // Load_port_does_not_exist as the first error code.
            var noPort = PortAction("ChangeAccess", 9, "AccessMode", 1);
            Assert.Equal((int)CMAcknowledge.Invalid_data_or_argument, noPort[0].ToInt());
            Assert.Equal((int)ErrorCode.Load_port_does_not_exist, noPort[1][0][0].ToInt());
            // Back in service, the port is made ready to load and an E84 load is started, which
            // leaves it TRANSFER_BLOCKED. ChangeAccess is then refused with Rejected_invalid_state
            // and Command_not_valid_for_current_state. The test ends with the port blocked,
            // leaving the reset to Dispose.
            WaitState(LPTransferState.IN_SERVICE);
            _fa.Eqp_NoteLoadPortTransferReady(Port, false);
            WaitState(LPTransferState.READY_TO_LOAD);
            _fa.Eqp_NoteLoadPortE84LoadStart(Port);
            WaitState(LPTransferState.TRANSFER_BLOCKED);
            var blocked = PortAction("ChangeAccess", Port, "AccessMode", 1);
            Assert.Equal((int)CMAcknowledge.Rejected_invalid_state, blocked[0].ToInt());
            Assert.Equal((int)ErrorCode.Command_not_valid_for_current_state, blocked[1][0][0].ToInt());
        }

        [Fact]
        public void SubstrateIsTrackedThroughItsLocationsAndProcessing()
        {
            // The substrate is created as E90-W0 and renamed to this ID. Both names begin with
            // E90-, so Dispose deletes any leftover.
            const string id = "E90-W1";
            int mark = Mark();
            // Creation at location LP2, slot 1, reports NEEDS PROCESSING and AT SOURCE events
            // matched by SubstID, and it occupies the location.
            _fa.Eqp_NoteSubstrateCreate("LP2", "E90-W0", Port, "LOT-1", "E87-C1", 1);
            Event(mark, "STS_NEEDS PROCESSING#10", "SubstID", "E90-W0");
            Event(mark, "STS_AT SOURCE#1", "SubstID", "E90-W0");
            WaitLocation("LP2", SubstLocState.OCCUPIED);
            // Renaming keeps the same substrate and gives it the new lot; Substrate then finds it
            // under the new ID.
            _fa.Eqp_NoteSubstrateIdUpdate("E90-W0", id, "LOT-2");
            Assert.Equal("LOT-2", Substrate(id).LotID);
            // A rename onto an ID in use changes nothing; a bare substrate moves in and out.
            _fa.Eqp_NoteSubstrateIdUpdate("E90-B1", "E90-B1", "");
            // Renaming E90-B1 onto E90-W1, an ID in use, is ignored: W1's lot stays LOT-2.
            _fa.Eqp_NoteSubstrateIdUpdate("E90-B1", id, "LOT-3");
            Assert.Equal("LOT-2", Substrate(id).LotID);
            // E90-B1 occupies PM1, and deleting it frees PM1 again before W1 is moved there.
            _fa.Eqp_NoteSubstrateMoveToWorkLocation("E90-B1", "PM1");
            WaitLocation("PM1", SubstLocState.OCCUPIED);
            _fa.Eqp_NoteDeleteSubstrateObject("E90-B1");
            WaitLocation("PM1", SubstLocState.UNOCCUPIED);

            // The move reports AT WORK with PrvSubstState "0", empties LP2 and occupies PM1.
            _fa.Eqp_NoteSubstrateMoveToWorkLocation(id, "PM1");
            Assert.Equal("0", Value(Event(mark, "STS_AT WORK#2", "SubstID", id), "PrvSubstState"));
            WaitLocation("LP2", SubstLocState.UNOCCUPIED);
            WaitLocation("PM1", SubstLocState.OCCUPIED);
            // Process start and complete report IN PROCESS, with SubstProcState "1", and then
            // PROCESSED. The move to destination LP2 reverses the occupancy.
            _fa.Eqp_NoteSubstrateProcessStart(id);
            Assert.Equal("1", Value(Event(mark, "STS_IN PROCESS", "SubstID", id), "SubstProcState"));
            _fa.Eqp_NoteSubstrateProcessComplete(id);
            Event(mark, "STS_PROCESSED", "SubstID", id);
            _fa.Eqp_NoteSubstrateMoveToDestinationLocation(id, "LP2");
            Event(mark, "STS_AT DESTINATION", "SubstID", id);
            WaitLocation("PM1", SubstLocState.UNOCCUPIED);
            WaitLocation("LP2", SubstLocState.OCCUPIED);

            // Deletion frees LP2 and removes the substrate from GetAllSubstrates.
            _fa.Eqp_NoteDeleteSubstrateObject(id);
            WaitLocation("LP2", SubstLocState.UNOCCUPIED);
            Assert.DoesNotContain(_fa.GetAllSubstrates(), s => s.SubstrateID == id);
        }

        [Fact]
        public void SubstrateProcessingEndsOnceAndReturnsToItsSource()
        {
            const string id = "E90-P1";
            int mark = Mark();
            // The substrate is created at slot 2, moved to PM1 and started; no location waits are
            // made before the process events.
            _fa.Eqp_NoteSubstrateCreate("LP2", id, Port, "LOT-1", "E87-C1", 2);
            _fa.Eqp_NoteSubstrateMoveToWorkLocation(id, "PM1");
            _fa.Eqp_NoteSubstrateProcessStart(id);
            Event(mark, "STS_IN PROCESS", "SubstID", id);
            // Reprocess sends the substrate back to NEEDS_PROCESSING, reported under the #13 event
            // name. Stopped then reports SubstProcState "4".
            _fa.Eqp_NoteSubstrateProcessReProcess(id);
            Event(mark, "STS_NEEDS PROCESSING#13", "SubstID", id);
            WaitProcess(id, SubstProcState.NEEDS_PROCESSING);
            _fa.Eqp_NoteSubstrateProcessStopped(id);
            Assert.Equal("4", Value(Event(mark, "STS_STOPPED", "SubstID", id), "SubstProcState"));
            WaitProcess(id, SubstProcState.STOPPED);
            // From STOPPED, a start followed by a skip changes nothing. Since no report marks the
            // refusal, the state is checked as still STOPPED after a fixed pause.
            _fa.Eqp_NoteSubstrateProcessStart(id);
            _fa.Eqp_NoteSubstrateProcessSkipped(id);
            Thread.Sleep(300);
            Assert.Equal(SubstProcState.STOPPED, Substrate(id).SubstProcessingStateMachine.CurrentSubstrateProcState);

            // Returning to source LP2 reports AT SOURCE#3 and moves the substrate back from PM1;
            // the occupancy of both locations is checked afterwards.
            _fa.Eqp_NoteSubstrateReturnToSource(id, "LP2");
            Event(mark, "STS_AT SOURCE#3", "SubstID", id);
            WaitLocation("PM1", SubstLocState.UNOCCUPIED);
            WaitLocation("LP2", SubstLocState.OCCUPIED);
        }

        /// <summary>
        /// The port made ready to load, then the carrier placed and its ID read (waiting for the
        /// host); the mark before.
        /// </summary>
        private int Arrive(string carrierId)
        {
            // The port is first made ready to load. The mark is taken after that wait, so the
            // transfer reports from getting ready fall before it.
            _fa.Eqp_NoteLoadPortTransferReady(Port, false);
            WaitState(LPTransferState.READY_TO_LOAD);
            int mark = Mark();
            // Arrival without an ID blocks transfer, and the ID read then creates the carrier
            // record. The ?. keeps the poll from failing while GetCarrier still returns null.
            _fa.Eqp_NoteCarrierArrived(Port);
            WaitState(LPTransferState.TRANSFER_BLOCKED);
            _fa.Eqp_NoteCarrierIdRead(Port, carrierId);
            Wait(() => _fa.GetCarrier(carrierId)?.CarrierIdStatus == CarrierIDStatus.ID_WAIT_FOR_HOST);
            return mark;
        }

        private FACore.E90FA.FASubstrate Substrate(string id)
        {
            // Single fails the calling test when no substrate, or more than one, has this ID.
            return _fa.GetAllSubstrates().Single(s => s.SubstrateID == id);
        }

        private void WaitState(LPTransferState state)
        {
            Wait(() => Lp.CurrentTransferState == state);
        }

        private void WaitLocation(string location, SubstLocState state)
        {
            // Locations are looked up by name, such as "LP2" or "PM1", in the shared location
            // manager.
            Wait(() => SubstrateLocationManager.Instance.GetLocation(location).CurrentSubstLocState == state);
        }

        private void WaitProcess(string id, SubstProcState state)
        {
            Wait(() => Substrate(id).SubstProcessingStateMachine.CurrentSubstrateProcState == state);
        }

        private static void Wait(Func<bool> done)
        {
            // Polls up to 100 times, 100 ms apart, which is about ten seconds. The final assert
            // evaluates the condition once more, so a success after the last sleep still passes.
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        private int Mark()
        {
            // Event skips this many inbox entries, so only reports sent after this call are
            // searched.
            return _host.HostInbox().Length;
        }

        /// <summary>
        /// The first event report of that name sent after mark whose report variable key (the port
        /// by default) has the value, and that matches also.
        /// </summary>
        private SECsMessage Event(int mark, string name, string key = "PortID", string value = "2", Func<SECsMessage, bool> also = null)
        {
            // The CEID is resolved from the logical name in the equipment model; First throws if
            // no event has that name.
            long ceid = _host.EquipmentModel.Events.First(e => e.logicalName == name).id;
            // Each pass rescans from the mark, so a late report is found on a later pass. After
            // 100 passes of 100 ms, the TimeoutException names the event and the expected value.
            for (int i = 0; i < 100; i++)
            {
                // A match is an S6F11 with that CEID whose key variable reads value as text
                // (PortID "2" by default) and which passes also when one is given.
                var found = _host.HostInbox().Skip(mark).FirstOrDefault(m => m.Stream == 6 && m.Function == 11
                    && m.DataItem[0]["CEID"].ToInt() == ceid && Value(m, key) == value && (also == null || also(m)));
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No " + name + " for " + value);
        }

        /// <summary>
        /// The value of the variable in the event's report.
        /// </summary>
        private string Value(SECsMessage s6f11, string name)
        {
            // The variable's position comes from the event's configured report list in the
            // equipment model. The value is read at that position from the first report's variable
            // list, DataItem[0][2][0][1].
            int ceid = s6f11.DataItem[0]["CEID"].ToInt();
            int index = _host.EquipmentModel.Events.First(e => e.id == ceid).report.IndexOf(name);
            return s6f11.DataItem[0][2][0][1][index].ToString();
        }

        private SECsMessage Send(int stream, int function, Action<SECsDataItem> body)
        {
            // The caller builds only the body; HostSend's return value is used as the equipment's
            // reply.
            var primary = new SECsMessage(stream, function, true);
            body(primary.DataItem);
            return _host.HostSend(primary);
        }

        /// <summary>
        /// S3F17 on LP2; the reply's &lt;L CAACK &lt;L errors&gt;&gt;.
        /// </summary>
        private SECsDataItem CarrierAction(string action, string carrierId, params (string name, object value)[] properties)
        {
            // The body holds DATAID 1, the action, the carrier ID and this test's port, followed
            // by a property list that starts empty.
            return Send(3, 17, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                b[0].Add("CARRIERACTION", action, SECsFormat.ASCII);
                b[0].Add("CARRIERSPEC", carrierId, SECsFormat.ASCII);
                b[0].Add("PTN", (byte)Port, SECsFormat.UInt1);
                b[0].AddList();
                // Each property becomes <L CPNAME value>. A SECsDataItem value, such as Bind's
                // SlotMap list, is added directly; other values go in as a CPVAL item. For
                // example, ("Capacity", (byte)2) gives <L "Capacity" 2>.
                foreach (var (name, value) in properties)
                {
                    var property = new SECsDataItem(SECsFormat.List);
                    property.Add("CPNAME", name, SECsFormat.ASCII);
                    if (value is SECsDataItem list)
                        property.Add(list);
                    else
                        property.Add("CPVAL", value);
                    // b[0][4] is the property list added above, after the four fixed items.
                    b[0][4].Add(property);
                }
            }).DataItem[0];
        }

        /// <summary>
        /// S3F25 with one parameter; the reply's &lt;L CAACK &lt;L errors&gt;&gt;.
        /// </summary>
        private SECsDataItem PortAction(string action, int port, string parameter, int value)
        {
            // Port and value are cast to byte, so both must fit 0 to 255; the tests use port 9 and
            // values 0 and 1.
            return Send(3, 25, b =>
            {
                b.AddList();
                b[0].Add("PORTACTION", action, SECsFormat.ASCII);
                b[0].Add("PTN", (byte)port, SECsFormat.UInt1);
                b[0].AddList();
                // One parameter pair nested in the parameter list, giving <L PORTACTION PTN <L <L
                // PARAMNAME PARAMVAL>>>.
                b[0][2].AddList();
                b[0][2][0].Add("PARAMNAME", parameter, SECsFormat.ASCII);
                b[0][2][0].Add("PARAMVAL", (byte)value, SECsFormat.UInt1);
            }).DataItem[0];
        }

        private static void AccessModes(SECsDataItem body, int mode, int port)
        {
            // Builds the S3F27 body <L ACCESSMODE <L PTN>> for a single port. The mode is sent
            // unchecked, so 7 reaches the equipment as it is.
            body.AddList();
            body[0].Add("ACCESSMODE", (byte)mode, SECsFormat.UInt1);
            body[0].AddList();
            body[0][1].Add("PTN", (byte)port, SECsFormat.UInt1);
        }

        /// <summary>
        /// S3F29 (read) or S3F31 (write data) of LP2's tag; the reply's &lt;L CAACK REASON&gt;, and a
        /// successful read's DATA.
        /// </summary>
        private SECsDataItem Tag(int function, string data)
        {
            return Send(3, function, b =>
            {
                // The request is addressed by location LP2 with an empty CARRIERSPEC, data segment
                // "0" and length 16. DATA is added only when data is non-null, so null makes a
                // read request and "" writes an empty value.
                b.AddList();
                b[0].Add("LOCID", "LP2", SECsFormat.ASCII);
                b[0].Add("CARRIERSPEC", "", SECsFormat.ASCII);
                b[0].Add("DATASEG", "0", SECsFormat.ASCII);
                b[0].Add("DATALENGTH", 16u, SECsFormat.UInt4);
                if (data != null)
                    b[0].Add("DATA", data, SECsFormat.ASCII);
            }).DataItem[0];
        }
    }
}
