/*
 * Fixed set of five log severities. Each is a shared instance, ordered Trace < Debug < Info < Warn
 * < Error by a private ordinal. The constructor is private, so only these instances exist. For
 * maps enum values to them. Equality, hashing and every comparison operator rely on the ordinal.
 */
using System.Diagnostics;

namespace Mobile.Domain.Instrumentation.Log;

[DebuggerDisplay("{Name}")]
public class LogLevel : IComparable<LogLevel>
{
    public static readonly LogLevel Trace = new("Trace", 0, LogLevelEnum.Trace);
    public static readonly LogLevel Debug = new("Debug", 1, LogLevelEnum.Debug);
    public static readonly LogLevel Info = new("Info", 2, LogLevelEnum.Info);
    public static readonly LogLevel Warn = new("Warn", 3, LogLevelEnum.Warn);
    public static readonly LogLevel Error = new("Error", 4, LogLevelEnum.Error);
        
    private readonly int _ordinal;

    private LogLevel(string name, int ordinal, LogLevelEnum enumValue)
    {
        Name = name;
        EnumValue = enumValue;
        _ordinal = ordinal;
    }
        
    public string Name { get; }
    public LogLevelEnum EnumValue { get; }

    public int CompareTo(LogLevel? other)
    {
        if (ReferenceEquals(this, other)) return 0;
        // A null other ranks below every level, so Info > null is true and Info == null is false.
        if (ReferenceEquals(null, other)) return 1;

        return _ordinal.CompareTo(other._ordinal);
    }
        
    /// <summary>
    /// Any value outside the five defined members, such as an integer cast to the enum, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static LogLevel For(LogLevelEnum logLevelEnum) => 
        logLevelEnum switch
        {
            LogLevelEnum.Trace => Trace,
            LogLevelEnum.Debug => Debug,
            LogLevelEnum.Info => Info,
            LogLevelEnum.Warn => Warn,
            LogLevelEnum.Error => Error,
            _ => throw new ArgumentOutOfRangeException(nameof(logLevelEnum), logLevelEnum, null)
        };
    
    /// <summary>
    /// CompareTo is called on the left operand, so that operand must not be null.
    /// </summary>
    public static bool operator ==(LogLevel one, LogLevel another) => one.CompareTo(another) == 0;

    public static bool operator !=(LogLevel one, LogLevel another) => !(one == another);

    public static bool operator >(LogLevel one, LogLevel another) => one.CompareTo(another) > 0;

    public static bool operator <(LogLevel one, LogLevel another) => one.CompareTo(another) < 0;
    
    public static bool operator >=(LogLevel one, LogLevel another) => one.CompareTo(another) >= 0;

    public static bool operator <=(LogLevel one, LogLevel another) => one.CompareTo(another) <= 0;

    protected bool Equals(LogLevel other)
    {
        return _ordinal == other._ordinal;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires an exact type match, so a derived type never equals a LogLevel.
        if (obj.GetType() != GetType()) return false;
        return Equals((LogLevel)obj);
    }

    public override int GetHashCode()
    {
        // The hash is the ordinal, which matches Equals comparing ordinals.
        return _ordinal;
    }

    public override string ToString()
    {
        return Name;
    }
}
