/*
 * Nested message holding five optional boolean switches: redirects for live account creation, demo
 * account creation, deposits and withdrawals, plus whether a partner profile section is shown. It
 * has no payload type and travels inside ProtoSLAttributeRes and ProtoSLGetMyPartnerRes. Each
 * switch keeps a nullable backing field, so it has three states (unset, explicitly false and
 * true), though the getter folds the first two into false. Log records all five with their
 * presence flags.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// What an introducing partner lets the traders he invited do through his links instead of the
    /// broker's.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DemoAccountCreationRedirect:{DemoAccountCreationRedirect};DepositRedirect:{DepositRedirect};LiveAccountCreationRedirect:{LiveAccountCreationRedirect};ShowMyPartnerProfileSection:{ShowMyPartnerProfileSection};WithdrawalRedirect:{WithdrawalRedirect}")]
    public class ProtoSLPartnerSettings : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Unknown fields decoded from the wire stay here, so a settings message passed through
        /// unchanged keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"liveAccountCreationRedirect")]
        public bool LiveAccountCreationRedirect
        {
            // Unset reads as false, so code that only reads this property treats a missing switch
            // as off.
            get => __pbn__LiveAccountCreationRedirect.GetValueOrDefault();
            set => __pbn__LiveAccountCreationRedirect = value;
        }
        /// <summary>
        /// True after any assignment, including false: a sender that assigns false writes field 1
        /// with value 0, and a receiver can see that through this method.
        /// </summary>
        public bool ShouldSerializeLiveAccountCreationRedirect() => __pbn__LiveAccountCreationRedirect != null;
        public void ResetLiveAccountCreationRedirect() => __pbn__LiveAccountCreationRedirect = null;
        private bool? __pbn__LiveAccountCreationRedirect;

        [ProtoMember(2, Name = @"demoAccountCreationRedirect")]
        public bool DemoAccountCreationRedirect
        {
            get => __pbn__DemoAccountCreationRedirect.GetValueOrDefault();
            set => __pbn__DemoAccountCreationRedirect = value;
        }
        public bool ShouldSerializeDemoAccountCreationRedirect() => __pbn__DemoAccountCreationRedirect != null;
        public void ResetDemoAccountCreationRedirect() => __pbn__DemoAccountCreationRedirect = null;
        private bool? __pbn__DemoAccountCreationRedirect;

        [ProtoMember(3, Name = @"depositRedirect")]
        public bool DepositRedirect
        {
            // The same three-state rule as the other switches applies:
            // ShouldSerializeDepositRedirect distinguishes an absent switch from an explicit
            // false.
            get => __pbn__DepositRedirect.GetValueOrDefault();
            set => __pbn__DepositRedirect = value;
        }
        public bool ShouldSerializeDepositRedirect() => __pbn__DepositRedirect != null;
        public void ResetDepositRedirect() => __pbn__DepositRedirect = null;
        private bool? __pbn__DepositRedirect;

        [ProtoMember(4, Name = @"withdrawalRedirect")]
        public bool WithdrawalRedirect
        {
            get => __pbn__WithdrawalRedirect.GetValueOrDefault();
            set => __pbn__WithdrawalRedirect = value;
        }
        public bool ShouldSerializeWithdrawalRedirect() => __pbn__WithdrawalRedirect != null;
        public void ResetWithdrawalRedirect() => __pbn__WithdrawalRedirect = null;
        private bool? __pbn__WithdrawalRedirect;

        [ProtoMember(5, Name = @"showMyPartnerProfileSection")]
        public bool ShowMyPartnerProfileSection
        {
            get => __pbn__ShowMyPartnerProfileSection.GetValueOrDefault();
            set => __pbn__ShowMyPartnerProfileSection = value;
        }
        public bool ShouldSerializeShowMyPartnerProfileSection() => __pbn__ShowMyPartnerProfileSection != null;
        /// <summary>
        /// Returns the switch to absent, so it is omitted from the next serialization and reads as
        /// false again.
        /// </summary>
        public void ResetShowMyPartnerProfileSection() => __pbn__ShowMyPartnerProfileSection = null;
        private bool? __pbn__ShowMyPartnerProfileSection;

        public void Log(IProtoLogBuilder builder)
        {
            // The calls follow field numbers 1 to 5, and each value goes with its presence flag,
            // so the builder receives both the value and whether it was set.
            builder.Property(LiveAccountCreationRedirect, ShouldSerializeLiveAccountCreationRedirect(), nameof(LiveAccountCreationRedirect))
                .Property(DemoAccountCreationRedirect, ShouldSerializeDemoAccountCreationRedirect(), nameof(DemoAccountCreationRedirect))
                .Property(DepositRedirect, ShouldSerializeDepositRedirect(), nameof(DepositRedirect))
                .Property(WithdrawalRedirect, ShouldSerializeWithdrawalRedirect(), nameof(WithdrawalRedirect))
                .Property(ShowMyPartnerProfileSection, ShouldSerializeShowMyPartnerProfileSection(), nameof(ShowMyPartnerProfileSection));
        }
    }
}
