/*
 * Holds four login details as an immutable record implementing IAnalyticSingleEvent; the
 * constructor stores each argument as given, with no null or format checks on the strings, and
 * value equality compares all four fields.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Account;

public sealed record LoggedInAnalyticEvent: IAnalyticSingleEvent
{
    private readonly string userId;
    
    private readonly string signupType;
    
    /// <summary>
    /// Stored as passed, with no conversion, so callers must supply a UTC value for the name to
    /// hold.
    /// </summary>
    private readonly DateTime utcCreateTimestamp;
    
    private readonly string ctIdStatus;
    
    public LoggedInAnalyticEvent(string userId, string signupType, DateTime utcCreateTimestamp, string ctIdStatus)
    {
        this.userId = userId;
        this.signupType = signupType;
        this.utcCreateTimestamp = utcCreateTimestamp;
        this.ctIdStatus = ctIdStatus;
    }
    
    public string UserId => this.userId;
    
    public string SignupType => this.signupType;

    public DateTime UtcCreateTimestamp => this.utcCreateTimestamp;
    
    public string CTIdStatus => this.ctIdStatus;
}
