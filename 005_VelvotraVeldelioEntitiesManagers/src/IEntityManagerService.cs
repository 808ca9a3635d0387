/*
 * WCF service contract for managing entities: delete, find, save one, and save a batch. Each
 * operation takes a single request object, all but Delete return a response, and all four carry
 * the same serializer attribute.
 */
using System.ServiceModel;
using Velvotra.Veldelio.Communication.Description;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [ServiceContract]
    public interface IEntityManagerService
    {
        [OperationContract]
        [UseNetDataContractSerializer]
        void Delete(EntityDeleteRequest request);

        [OperationContract]
        [UseNetDataContractSerializer]
        EntityFindResponse Find(EntityFindRequest request);

        [OperationContract]
        [UseNetDataContractSerializer]
        EntitySaveResponse Save(EntitySaveRequest request);

        [OperationContract]
        [UseNetDataContractSerializer]
        EntitiesSaveAllResponse SaveAll(EntitiesSaveAllRequest request);
    }
}
