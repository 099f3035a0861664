/*
 * Base class for the custom client operations. It fixes the operation-code, error-code and
 * change-DTO types of BaseOperation and wires a shared post-process handler when the object is
 * built. It also checks the response, success and fail callbacks before the base class gets them.
 * A callback is cleared and logged with its declaring type when it is an instance method whose
 * target is null or a destroyed Unity object.
 */
using System;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Operations.RequestAndResponse;
namespace Common.Operations.CustomOperations
{
    public abstract class CustomBaseOperation<T, TR> : BaseOperation<T, TR, CustomOperationCode, CustomErrorCode, ChangePropertiesDTO>
         where T : BaseRequest
         where TR : BaseResponse, new()
    {
        protected CustomBaseOperation()
        {
            //MenuClasses is a dependency package and shouldn't reference Data so we're stuck 
            //doing some fancy tricks here to get the dependency injection to PhotonPeerListener.
            OnPostProcessHandler = PhotonPeerListener.Instance.UpdateChangedProperties;
        }
        protected override void CallHandler(Dictionary<byte, object> dictionary)
        {
            // Static handlers are skipped because their Target is null, which CheckIfAlive would
            // count as dead; the field itself is nulled, so the handler stays cleared on this
            // instance.
            if (OnResponseHandler != null && !OnResponseHandler.Method.IsStatic && !CheckIfAlive(OnResponseHandler.Target))
            {
                Log.e(string.Format("[OperationClasses] OnResponseHandler target is dead- {0} ", OnResponseHandler.Method.DeclaringType == null ? "NullTargetType" : OnResponseHandler.Method.DeclaringType.FullName));
                OnResponseHandler = null;
            }

            if (OnSuccess != null && !OnSuccess.Method.IsStatic && !CheckIfAlive(OnSuccess.Target))
            {
                Log.e(string.Format("[OperationClasses] OnSuccess target is dead- {0} ", OnSuccess.Method.DeclaringType == null ? "NullTargetType" : OnSuccess.Method.DeclaringType.FullName));
                OnSuccess = null;
            }
            base.CallHandler(dictionary);
        }
        protected override void CallFailHandler(short errorCode, Dictionary<byte, object> dictionary)
        {
            if (OnFail != null && !OnFail.Method.IsStatic && !CheckIfAlive(OnFail.Target))
            {
                Log.e(string.Format("[OperationClasses] OnFail target is dead- {0} ", OnFail.Method.DeclaringType == null ? "NullTargetType" : OnFail.Method.DeclaringType.FullName));
                OnFail = null;
            }
            base.CallFailHandler(errorCode, dictionary);
        }

        private bool CheckIfAlive(object obj)
        {
            // Unity overrides Equals so a destroyed UnityEngine.Object equals null even though the
            // reference is non-null; any other object counts as dead only when the reference is
            // null.
            if (obj == null || obj is UnityEngine.Object && obj.Equals(null))
            {
                return false;
            }

            return true;
        }
    }
}
