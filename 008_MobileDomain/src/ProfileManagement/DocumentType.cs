/*
 * Document kinds that a data contract serializer writes as their EnumMember strings, so
 * CreditOrDebitCard is written as "Credit or Debit Card".
 */
using System.Runtime.Serialization;

namespace Mobile.Domain.ProfileManagement
{
    [DataContract(Name = "DocumentType")]
    public enum DocumentType
    {
        [EnumMember(Value = "Id")]
        Id,
        [EnumMember(Value = "Address")]
        Address,
        [EnumMember(Value = "Other")]
        Other,
        [EnumMember(Value = "Credit or Debit Card")]
        CreditOrDebitCard
    }
}
