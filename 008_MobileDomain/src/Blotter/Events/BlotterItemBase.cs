using System.Diagnostics;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Domain.Blotter.Events;

/// <summary>
/// Base item in blotter
/// </summary>
/// <param name="DynamicAndNotUniqueId"> DynamicId is a combination of eocmessage.id and blotter.item number separated by a colon symbol.
/// This is necessary with the messages of the edpposition type.Messages(including batches) with EdpPosition type
/// may have the same id, because such messages can be sent several times a second.
/// Each batch may contain several positions at once and each of the positions may have the same id</param>
/// <param name="ItemType">Blotter item type, see <see cref="BlotterItemType"/></param>
/// <param name="UtcItemTime">Time in UTC when date and time whole information</param>
/// <param name="AnalyticItemType">Course of action that was performed</param>
[DebuggerDisplay("{ItemType};id:{DynamicAndNotUniqueId};time:{UtcItemTime}:")]
public abstract class BlotterItemBase : IBlotterItem
{
    /// <summary>
    /// One logger is shared by all subclasses. The concrete type appears only through GetType in
    /// the message.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterItemBase));

    /// <summary>
    /// Mutable so that Update can replace the id. Null is allowed and is not logged.
    /// </summary>
    private long? _dynamicAndNotUniqueId;

    protected BlotterItemBase(
        long? dynamicAndNotUniqueId,
        BlotterItemType itemType,
        DateTime utcItemTime,
        string analyticItemType)
    {
        DynamicAndNotUniqueId = dynamicAndNotUniqueId;
        ItemType = itemType;
        UtcItemTime = utcItemTime;
        AnalyticItemType = analyticItemType;
    }

    public long? DynamicAndNotUniqueId
    {
        get => _dynamicAndNotUniqueId;
        private set
        {
            // Zero is logged but still stored. This check runs on construction and on every
            // Update.
            if (value == 0)
            {
                _logger.Warn($"Value can not be 0 for {GetType()}. Possibly, check for ProtoBlotterItem.ItemIdSpecified is missed in translator.");
            }

            _dynamicAndNotUniqueId = value;
        }
    }

    public BlotterItemType ItemType { get; }

    public DateTime UtcItemTime { get; private set; }

    public string AnalyticItemType { get; }

    /// <summary>
    /// Only the id and time are replaced. ItemType and AnalyticItemType stay as constructed.
    /// Updated is raised after both assignments, so handlers see the new values.
    /// </summary>
    public virtual void Update(IBlotterItem newItem)
    {
        DynamicAndNotUniqueId = newItem.DynamicAndNotUniqueId;
        UtcItemTime = newItem.UtcItemTime;
        Updated.Raise();
    }

    public event Action Updated;
}
