/*
 * Result holder that forces callers to read IsSuccess before Value on the same instance. Reading
 * IsSuccess sets a flag that stays set, and Value throws InvalidOperationException while that flag
 * is clear.
 */
using System;

namespace Mobile.Domain.TryResult;

public class TryResult<T>
{
    private bool _isSuccess;
    private bool _isSuccessChecked;
    private T? _value;

    public TryResult(T? value, bool isSuccess)
    {
        _value = value;
        IsSuccess = isSuccess;
    }
    
    public bool IsSuccess
    {
        get 
        {
            _isSuccessChecked = true;
            return _isSuccess;
        }
        private set => _isSuccess = value;
    }

    public T? Value
    {
        get
        {
            // Any earlier read of IsSuccess satisfies this check, whether it returned true or
            // false.
            if (!_isSuccessChecked)
            {
                throw new InvalidOperationException("The value of IsSuccess property was not accessed before accessing Value.");
            }
            return _value;
        }
        private set => _value = value;
    }
}
