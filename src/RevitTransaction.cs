/*
 * Starts a Revit transaction in the constructor so it can open a using block, and disposal is
 * passed on to Transaction.Dispose.
 */
using System;

using Autodesk.Revit.DB;

namespace InventorToRFA
{
  sealed class RevitTransaction : Transaction, IDisposable
  {
    public RevitTransaction(Document document, string transactionName)
    : base(document, transactionName)
    {
      Start();
    }

    void IDisposable.Dispose()
    {
      base.Dispose();
    }
  }
}
