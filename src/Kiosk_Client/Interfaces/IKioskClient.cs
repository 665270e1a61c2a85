/*
 * Contract for requesting a kiosk connection code for one store department.
 */
using Clients.Kiosk.Models;
using RestSharp;

namespace Clients.Kiosk.Interfaces
{
    public interface IKioskClient
    {
        RestResponse<CreateCodeResponse> CreateCode(string storeDepartmentId, string storeDepartmentKey);
    }
}
