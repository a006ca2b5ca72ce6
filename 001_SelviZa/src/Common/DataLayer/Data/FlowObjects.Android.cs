/*
 * Holds transaction and message-sender enums and copy-provider interfaces: a provider names the
 * Type it serves and makes copies untyped or, through the generic form, typed.
 */
using Android.Database;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Interface;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public enum TransactionType
    {
        Sales = 0,
        FutureOrder = 1,
        Prompt = 2,
        /// <summary>
        /// Standard and Delivery are aliases of Sales; all three are 0.
        /// </summary>
        Standard = Sales,
        Delivery = Sales,
    }

    public enum MessageSentBy
    {
        Unkown = 0,
        Employee = 1,
        Driver = 2,
    }

}

namespace SelviZa.Common.Utilities
{
    public interface IInstanceProvider
    {
        Type Provided { get; }

        object CreateCopy(object toBeCopied);
    }

    public interface IInstanceProvider<T> : IInstanceProvider
    {
        T CreateTypedCopy(T toBeCopied);
    }
}
