/*
 * Asynchronous work callback that is handed the Completed action to invoke when it is done.
 */
using System;
namespace Raltero.Slots.Sequences {
    public delegate void ExecuteAsyncMethod(Action Completed);
}
