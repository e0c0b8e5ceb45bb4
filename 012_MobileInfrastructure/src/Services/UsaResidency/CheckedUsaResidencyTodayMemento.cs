/*
 * Stores whether the user said they live in the USA, and the moment that answer was recorded.
 */
using System;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    public class CheckedUsaResidencyTodayMemento : IRootMemento, IStorableMemento
    {
        public DateTime? LastCheckedDate { get; set; }

        public bool? IsUsaResident { get; set; }
    }
}
