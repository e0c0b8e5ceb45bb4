/*
 * Defines the education-level answers, each pairing an Enums.LevelOfEducation value with a score:
 * 0 for secondary school up to 5 for a doctorate, and 0 for every obsolete entry. Unlike most of
 * the wrappers here, equality is by Value, so two instances match when they carry the same enum
 * value, whatever their score or IsBlank.
 */
using System;

namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public class LevelOfEducation : ILevelOfEducation
    {
        public static readonly LevelOfEducation NotSpecified = New(levelOfEducation: null, score: 0, isBlank: true);
        public static readonly LevelOfEducation SecondaryHighSchool = New(levelOfEducation: Enums.LevelOfEducation.Secondary, score: 0);
        public static readonly LevelOfEducation BachelorDegree = New(levelOfEducation: Enums.LevelOfEducation.BachelorDegree, score: 3);
        public static readonly LevelOfEducation MasterDegree = New(levelOfEducation: Enums.LevelOfEducation.MasterDegree, score: 4);
        public static readonly LevelOfEducation Doctorate = New(levelOfEducation: Enums.LevelOfEducation.DoctorDegree, score: 5);

		/// <summary>
		/// Using these entries raises a compiler warning; each one scores 0 and is not blank.
		/// </summary>
		[Obsolete]
        public static readonly LevelOfEducation HighSchool = New(levelOfEducation: Enums.LevelOfEducation.HighSchool, score: 0);
        [Obsolete]
        public static readonly LevelOfEducation UndergraduateDegree = New(levelOfEducation: Enums.LevelOfEducation.UndergraduateDegree, score: 0);
        [Obsolete]
        public static readonly LevelOfEducation PostgraduateDegree = New(levelOfEducation: Enums.LevelOfEducation.PostgraduateDegree, score: 0);
        [Obsolete]
        public static readonly LevelOfEducation NoneOfTheAbove = New(levelOfEducation: Enums.LevelOfEducation.NoneOfTheAbove, score: 0);

        private LevelOfEducation(Enums.LevelOfEducation? levelOfEducation, int score, bool isBlank = false)
        {
            Value = levelOfEducation;
            Score = score;
            this.IsBlank = isBlank;
        }

		public Enums.LevelOfEducation? Value { get; }
        public int Score { get; }

        public bool IsBlank { get; }

        private static LevelOfEducation New(Enums.LevelOfEducation? levelOfEducation, int score, bool isBlank = false)
        {
            return new LevelOfEducation(levelOfEducation, score, isBlank);
        }

	    public override bool Equals(object obj)
	    {
		    // Compares only Value, so NotSpecified equals any instance whose Value is also null.
		    return obj is LevelOfEducation other && other.Value == Value;
	    }

	    public override int GetHashCode()
	    {
		    // Hashes only Value to stay consistent with Equals; a null Value goes through
		    // Nullable, which hashes it to 0.
		    return Value.GetHashCode();
	    }
    }
}
