/*
 * Generic asynchronous contracts for query, delete, add and modify operations, each taking one
 * parameter object and returning its own result type; ContactData implements IQuery.
 */
using System.Threading.Tasks;

namespace Core.Google.Interface
{
    interface IQuery<TResult, TParameter>
    {
        Task<TResult> Query(TParameter parameter);
    }

    interface IDelete<TResult, TParameter>
    {
        Task<TResult> Delete(TParameter parameter);
    }

    interface IAdd<TResult, TParameter>
    {
        Task<TResult> Add(TParameter parameter);
    }

    interface IModify<TResult, TParameter>
    {
        Task<TResult> Modify(TParameter parameter);
    }
}
