// The DTO files import this namespace; none of them needs a type from it.
namespace RALLAVIA.Admin.ServiceModel.ReferenceData
{
}
