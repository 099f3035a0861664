/*
 * Carries gym trainers as byte-keyed dictionaries under code 189, matching
 * GymInfoResponse.GymTrainers. The constructor flattens GymTrainerDTO values and GetGymTrainers
 * rebuilds them.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GymTrainersResponse : BaseResponse
    {
        public GymTrainersResponse()
        {
        }

        /// <summary>
        /// The parameter named trainings holds GymTrainerDTO values, which end up in GymTrainers,
        /// not in a training list.
        /// </summary>
        public GymTrainersResponse(IEnumerable<GymTrainerDTO> trainings)
        {
            GymTrainers = trainings.ToDictionaryList();
        }

        [DataMember(Code = 189, IsOptional = false)]
        public List<Dictionary<byte, object>> GymTrainers { get; private set; }
    }

    public static class GymTrainersResponseExt
    {
        public static IEnumerable<GymTrainerDTO> GetGymTrainers(this GymTrainersResponse response)
        {
            return response.GymTrainers.ToDTOEnumerable<GymTrainerDTO>();
        }
    }
}
