/*
 * Declares a single hook that is handed an exception to deal with.
 */
using System;

namespace WELNOVEX.Services;

public interface IErrorHandler
{
    void HandleError(Exception ex);
}
