/*
 * Workflow states for a spot change, stored as fixed integer ids.
 */
namespace LanreVik.ServiceModel;
public enum SpotChangeStateId
{
  Draft = 1,
  PendingApproval = 2,
  ApproverAssigned = 4,
  Approved = 5,
  Rejected = 6,
}
