/*
 * Keeps the user's USA residency answer valid only for the calendar day on which it was recorded.
 * The getter hides an answer from any other day. The setter and the reset both write to the shared
 * memento and then ask the persistence service to save it. CheckedUsaResidencyTodayService reads
 * and writes this state, and UsaResidentConfirmationService drives it.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using System;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    [Export(typeof(ICheckedUsaResidencyTodayService))]
    public class CheckedUsaResidencyTodayService : ICheckedUsaResidencyTodayService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CheckedUsaResidencyTodayService");

        private readonly ILocalTimeService _localTimeService;
        private readonly CheckedUsaResidencyTodayMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public CheckedUsaResidencyTodayService(
            IPersistenceService persistenceService,
            ILocalTimeService localTimeService,
            CheckedUsaResidencyTodayMemento memento)
        {
            _persistenceService = persistenceService;

            _localTimeService = localTimeService;
            _memento = memento;
        }

        /// <summary>
        /// Returns the stored answer only when its check date falls on the current date. Otherwise
        /// both fields are cleared in memory and null is returned, and this getter does not save
        /// that clearing. For example, an answer recorded earlier today returns true or false,
        /// while an answer from the previous day returns null.
        /// </summary>
        public bool? IsUsaResident
        {
            get
            {
                if (!IsDateToday(_memento.LastCheckedDate))
                {
                    _memento.IsUsaResident = null;
                    _memento.LastCheckedDate = null;

                    return null;
                }

                return _memento.IsUsaResident;
            }
        }

        /// <summary>
        /// Records the answer stamped with the current time, so IsUsaResident returns it until the
        /// date changes.
        /// </summary>
        public void SetStatusAndResetCheckDate(bool isUsaResident)
        {
            _logger.Info($"Setting USA resident status to {isUsaResident} and updating check date");

            _memento.IsUsaResident = isUsaResident;
            _memento.LastCheckedDate = _localTimeService.LocalUtcNow;
            _persistenceService.SaveMementoAsync<CheckedUsaResidencyTodayMemento>();
        }

        /// <summary>
        /// Clears both fields and saves them, so the next read returns null and the user is asked
        /// again.
        /// </summary>
        public void ForceReset()
        {
            _logger.Info("Force resetting IsUsaResident to null and clearing last checked date");

            _memento.IsUsaResident = null;
            _memento.LastCheckedDate = null;

            _persistenceService.SaveMementoAsync<CheckedUsaResidencyTodayMemento>();
        }

        /// <summary>
        /// Compares only the date parts of the two values, and does no time zone conversion. A null
        /// date always counts as not today.
        /// </summary>
        private bool IsDateToday(DateTime? date)
        {
            if (!date.HasValue) return false;

            return _localTimeService.LocalUtcNow.Date == date.Value.Date;
        }
    }
}
