/*
 * Single-method contract that sends one Email the caller has built.
 */
using Obdalor.Common.DTO;

namespace Obdalor.Common.Interfaces;

public interface IEmailSender
{
    void Send(Email email);
}
