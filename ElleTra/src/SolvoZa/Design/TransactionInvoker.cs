/*
 * Declares a delegate that receives a designer host and parameter, returning an object.
 */
using System.ComponentModel.Design;

namespace SolvoZa.Design
{
    public delegate object TransactionInvoker( IDesignerHost host, object param );
}
