/*
 * WCF service contract for the domain value operations: Delete, Find and Save each take one
 * request message and return one response message, and each operation is marked
 * UseNetDataContractSerializer.
 */
using System.ServiceModel;
using Velvotra.Veldelio.Communication.Description;

namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [ServiceContract]
    public interface IDomainValueService
    {
        [UseNetDataContractSerializer]
        [OperationContract]
        DomainValueDeleteResponse Delete(DomainValueDeleteRequest request);

        [OperationContract]
        [UseNetDataContractSerializer]
        DomainValueFindResponse Find(DomainValueFindRequest request);

        [UseNetDataContractSerializer]
        [OperationContract]
        DomainValueSaveResponse Save(DomainValueSaveRequest request);
    }
}
