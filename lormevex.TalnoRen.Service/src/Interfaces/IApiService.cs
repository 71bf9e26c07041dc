/*
 * Declares asynchronous calls for login, pet lookups by user and pet id, and vet search by text.
 * It also declares the creation of mock or empty pets. Login yields a string.
 */
using lormevex.TalnoRen.Domain.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface IApiService
    {
        Task<string> Login(string userName, string password);
        Task<MyPet> GetMyPet(string userid, string petid);
        Task<IList<MyPet>> GetMyPets(string userid);
        Task<IList<Domain.Vet>> GetVetList(string searchString);
        Task<MyPet> GetRandomMockPet();
        Task<MyPet> GetEmptyPet(string userid);
    }

}
