/*
 * A response carrying a list of trainings, each TrainingDTO converted to a byte-keyed dictionary
 * and sent under the required Trainings data member code.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class TrainingsResponse : BaseResponse
    {
        public TrainingsResponse()
        {
        }

        public TrainingsResponse(IEnumerable<TrainingDTO> trainings)
        {
            Trainings = trainings.ToDictionaryList();
        }

        [DataMember(Code = (byte)DataMemberCodes.Trainings, IsOptional = false)]
        public List<Dictionary<byte, object>> Trainings { get; private set; }
    }
}
