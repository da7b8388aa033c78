/*
 * Log levels rising by one from None (0) through Exception, Error, Warning and Log to All (5).
 */
using System;

/// <summary>
/// 日志等级
/// </summary>
public enum ECLogLevel {
    None                    = 0,
    Exception,
    Error,
    Warning,
    Log,
    All,
}
