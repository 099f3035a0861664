// Working replacement for the maker's missing Obravel.Operations library: operations, their registry and response routing.
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Logger;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Obravel.Operations.CustomOperations
{
    public delegate void OperationResponseHandler<T>(T response);

    public delegate void FailCallback(short errorCode);

    public interface IResponse
    {
    }

    public class OperationException : Exception
    {
        public OperationException(string message, Exception innerException, Dictionary<byte, object> parameters) : base(message, innerException)
        {
            Parameters = parameters;
        }

        public Dictionary<byte, object> Parameters { get; private set; }
    }

    public static class CustomOperationsExt
    {
        public static T ToDTO<T>(this IDictionary<byte, object> parameters) where T : new()
        {
            return DataMemberMapper.FromDictionary<T>(parameters as Dictionary<byte, object> ?? new Dictionary<byte, object>(parameters));
        }
    }

    public interface IOperation
    {
        byte OperationCode { get; }
        void HandleResponse(short returnCode, Dictionary<byte, object> parameters);
    }

    public abstract class BaseOperation<T, TR, TCode, TErr, TChange> : IOperation
        where T : BaseRequest
        where TR : BaseResponse, new()
        where TCode : struct, Enum
        where TErr : struct, Enum
        where TChange : BaseDTO, new()
    {
        protected abstract TCode CodeType { get; }
        protected abstract TErr ErrorCodeType { get; }
        protected virtual bool IsEncrypted { get { return false; } }

        public OperationResponseHandler<TR> OnResponseHandler { get; set; }
        public OperationResponseHandler<TR> OnSuccess { get; set; }
        public FailCallback OnFail { get; set; }
        public Action<TChange> OnPostProcessHandler { get; set; }

        public byte OperationCode
        {
            get { return Convert.ToByte(CodeType); }
        }

        public void SendRequest(OperationResponseHandler<TR> onResponse, T request)
        {
            SendRequest(onResponse, request, null, null);
        }

        public void SendRequest(OperationResponseHandler<TR> onResponse, T request, FailCallback onFail)
        {
            SendRequest(onResponse, request, onFail, null);
        }

        // The fourth argument is always null at the call sites.
        public void SendRequest(OperationResponseHandler<TR> onResponse, T request, FailCallback onFail, object userState)
        {
            OnSuccess = onResponse;
            OnFail = onFail;
            Dictionary<byte, object> parameters = request == null ? new Dictionary<byte, object>() : request.ToDictionary();
            Log.d("[Operations] send {0} ({1} parameters)", CodeType, parameters.Count);
            PhotonNetwork.networkingPeer.OpCustom(OperationCode, parameters, true, 0, IsEncrypted);
        }

        public void HandleResponse(short returnCode, Dictionary<byte, object> parameters)
        {
            if (returnCode == 0)
                CallHandler(parameters);
            else
                CallFailHandler(returnCode, parameters);
        }

        protected virtual void CallHandler(Dictionary<byte, object> dictionary)
        {
            TR response;
            TChange changes;
            try
            {
                response = dictionary.ToDTO<TR>();
                changes = dictionary.ToDTO<TChange>();
            }
            catch (Exception e)
            {
                Log.e("[Operations] {0}: cannot read the response: {1}", CodeType, e);
                CallFailHandler(Convert.ToInt16(ErrorCodeType), dictionary);
                return;
            }
            if (OnPostProcessHandler != null) OnPostProcessHandler(changes);
            if (OnResponseHandler != null) OnResponseHandler(response);
            if (OnSuccess != null) OnSuccess(response);
        }

        protected virtual void CallFailHandler(short errorCode, Dictionary<byte, object> dictionary)
        {
            Log.w("[Operations] {0} failed with {1}", CodeType, Enum.ToObject(typeof(TErr), errorCode));
            if (OnFail != null) OnFail(errorCode);
        }
    }

    public abstract class BaseOperations
    {
        private readonly Dictionary<byte, IOperation> operations = new Dictionary<byte, IOperation>();

        protected abstract IEnumerable<byte> OperationCodes { get; }

        protected void Add(IOperation operation)
        {
            if (operations.ContainsKey(operation.OperationCode))
                throw new ArgumentException(string.Format("Operation code {0} is registered twice ({1}, {2})", operation.OperationCode, operations[operation.OperationCode].GetType().Name, operation.GetType().Name));
            operations.Add(operation.OperationCode, operation);
        }

        // Every declared code has exactly one registered operation and nothing else is registered.
        protected void ValidateOperations()
        {
            var codes = new HashSet<byte>(OperationCodes);
            var missing = codes.Where(c => !operations.ContainsKey(c)).ToList();
            var unknown = operations.Keys.Where(c => !codes.Contains(c)).ToList();
            if (missing.Count > 0 || unknown.Count > 0)
                throw new InvalidOperationException(string.Format("Operations do not match their codes: missing [{0}], unknown [{1}]", string.Join(", ", missing), string.Join(", ", unknown)));
        }

        public bool OnOperationResponse(byte operationCode, short returnCode, Dictionary<byte, object> parameters)
        {
            IOperation operation;
            if (!operations.TryGetValue(operationCode, out operation)) return false;
            operation.HandleResponse(returnCode, parameters);
            return true;
        }
    }
}
