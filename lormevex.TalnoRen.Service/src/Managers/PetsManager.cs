/*
 * Builds the app's pet views from two cached service responses: a home response listing active and
 * inactive pets, the latest policy and base64 pet images, and a per-pet details response.
 * GetHomeResponse and GetPetDetailsResponse look in the cache repository first and call their
 * connector only on a miss, using the username and current policy id from secured storage, then
 * store the result for MediumCacheSeconds. GetBasicMyPets maps the home response into MyPet
 * objects with images and the wellness flag from PolicyManager. GetPetsSummaryMyPets and
 * GetBasicMyPet then overlay each pet's details response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using BraraRa.Models.Responses;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Security;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using BraraRa.Models.Lib;
using lormevex.TalnoRen.Domain.Helpers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Service.Managers
{
    public class PetsManager : BaseManager
    {
        private IPetDetailsConnector _petDetailConnector;
        private IHomeConnector _homeConnector;
        private ISecuredStorage _securedStorage;
        private readonly ICacheRepository _cacheRepository;
        /// <summary>
        /// Supplies the HideWellness flag that is copied onto the pets built here.
        /// </summary>
        private PolicyManager _policyManager;

        public PetsManager(IPetDetailsConnector petDetailConnector, IHomeConnector homeConnector,
            ISecuredStorage securedStorage, ICacheRepository cacheRepository, 
            PolicyManager policyManager)
        {
            _petDetailConnector = petDetailConnector;
            _homeConnector = homeConnector;
            _securedStorage = securedStorage;
            _policyManager = policyManager;
            _cacheRepository = cacheRepository;
        }

        /// <summary>
        /// Gets a list of all pets, including inactive ones, with their detail data
        /// </summary>
        public async Task<ObservableCollection<Domain.Models.MyPet>> GetPetsSummaryMyPets()
        {
            // Passing true includes inactive pets. Each pet then costs one details lookup, which
            // reaches the connector only when that pet's entry is not cached.
            var pets = await GetBasicMyPets(true);

            for(int i = 0; i < pets.Count; i++)
            {
                var petDetailsResponse = await GetPetDetailsResponse(pets[i].Id);
                // Stores whatever MyPet the mapper returns back at the same index; a foreach loop
                // could not assign into the collection this way.
                pets[i] = petDetailsResponse.MapPetDetailsResponseToMyPet(pets[i]);
            }
            return pets;
        }

        public async Task<ObservableCollection<Domain.Models.MyPet>> GetBasicMyPets(bool getInActivePets = false)
        {
            var pets = new ObservableCollection<Domain.Models.MyPet>();

            var homeResponse = await GetHomeResponse();

            var activePets = homeResponse.ActivePets;
            // Read once, before the loops, because each read of HideWellness starts a cache lookup
            // inside PolicyManager.
            var hideWell = _policyManager.HideWellness;
            
            foreach (var p in activePets)
            {
                var newPet = p.MapPetSummaryDtoToMyPet();
                // Every active pet gets the latest policy's start date, not a date of its own.
                newPet.PolicyStartDate = homeResponse.LatestPolicy.StartDate;
                // A start date earlier than tomorrow, meaning today or before, gets a renewal date
                // exactly one year later. A start date of tomorrow or later leaves
                // PolicyRenewalDate as the mapper set it.
                if (newPet.PolicyStartDate < DateTime.Today.AddDays(1))
                    newPet.PolicyRenewalDate = newPet.PolicyStartDate.AddYears(1);
                pets.Add(newPet);
            }

            // Inactive pets are appended after all active ones and marked IsActive false. Unlike
            // active pets, they get no policy start or renewal date here. A null or empty
            // InActivePets list adds nothing.
            if (getInActivePets)
                if (homeResponse.InActivePets != null && homeResponse.InActivePets.Count > 0)
                    foreach (var p in homeResponse.InActivePets)
                    {
                        var newPet = p.MapPetSummaryDtoToMyPet();
                        newPet.IsActive = false;
                        pets.Add(newPet);
                    }

            var homePetDetails = homeResponse.PetDetails;

            if (homePetDetails != null && homePetDetails.Count > 0)
            {
                foreach (var mp in pets)
                {
                    // Image entries are matched by pet id. A pet with no entry falls back to its
                    // species' default image.
                    var pet = homePetDetails.FirstOrDefault(a => a.petId == mp.Id);
                    if (pet != null)
                    {
                        // The bytes are decoded once. The lambda opens a new MemoryStream over
                        // them each time the image source asks for a stream. Text that is not
                        // valid base64 throws FormatException and ends the whole call.
                        var imageBytes = Convert.FromBase64String(pet.petImageBase64);
                        mp.ImageResource = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));
                    }
                    else
                    {
                        mp.ImageResource = GetDefaultPetImage((int)mp.Species);
                    }
                }
            }
            else
            {
                foreach (var mp in pets)
                {
                    mp.ImageResource = GetDefaultPetImage((int)mp.Species);
                }
            }

            // Runs last so inactive pets get the flag too.
            foreach(var l in pets)
            {
                l.HideWellness = hideWell;
            }

            return pets;
        }

        public async Task<MyPet> GetBasicMyPet(string id)
        {
            var homeResponse = await GetHomeResponse();

            // Active pets are searched first, so an id found in both lists resolves to the active
            // entry.
            var petsDto = homeResponse.ActivePets.FirstOrDefault(a => a.PetId == id) ?? homeResponse.InActivePets.FirstOrDefault(a => a.PetId == id);

            var myPet = petsDto.MapPetSummaryDtoToMyPet();

            var homePetDetails = homeResponse.PetDetails;

            if (homePetDetails != null && homePetDetails.Count > 0)
            {
                var pet = homePetDetails.FirstOrDefault(a => a.petId == myPet.Id);
                if (pet != null)
                {
                    var imageBytes = Convert.FromBase64String(pet.petImageBase64);
                    myPet.ImageResource = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));
                }
                else
                {
                    myPet.ImageResource = GetDefaultPetImage((int)myPet.Species);
                }
            }
            else
            {
                myPet.ImageResource = GetDefaultPetImage((int)myPet.Species);
            }

            // Unlike GetBasicMyPets, this single-pet path also overlays the details response, but
            // it sets no policy dates.
            var petDetailsResponse = await GetPetDetailsResponse(id);
            myPet = petDetailsResponse.MapPetDetailsResponseToMyPet(myPet);
            myPet.HideWellness = _policyManager.HideWellness;
            // The panel shows only when wellness is not hidden and the details report wellness.
            // For example, HideWellness true gives false whatever PetHasWellness is.
            myPet.ShowWellnessPanel = !myPet.HideWellness && myPet.PetHasWellness;

            return myPet;
        }

        /// <summary>
        /// There is nothing to clear here; the cached responses stay in the cache repository.
        /// </summary>
        public override void ResetManager()
        {
        }

        /// <summary>
        /// A dog maps to the canine image and a cat to the feline image; any other value, null
        /// included, gets the unknown image.
        /// </summary>
        public ImageSource GetDefaultPetImage(int? species)
        {
            if (species == (int)Species.Dog)
                return ImageSource.FromFile("caninedefault");
            if (species == (int)Species.Cat)
                return ImageSource.FromFile("felinedefault");

            return ImageSource.FromFile("unknowndefault");
        }

        async Task<HomeResponse> GetHomeResponse()
        {
            // One shared key holds the whole home response, so all three pet methods reuse a
            // single fetch until it expires.
            var homeResponse = await _cacheRepository.GetItem<HomeResponse>(Domain.Models.Constants.GetHomeResponse);
            if (homeResponse == null)
            {
                var homeRequest = new HomeModel()
                {
                    UserName = _securedStorage.GetUsername(),
                    PolicyId = _securedStorage.GetCurrentPolicyId()
                };
                homeResponse = _homeConnector.GetHomeInfo(homeRequest);
                // The canceled flag is set in secured storage only on a fresh fetch. A cached
                // response does not set it again, and nothing here clears it.
                if (homeResponse.CanceledPolicy)
                {
                    _securedStorage.SetPolicyCanceled(true);
                }


                await _cacheRepository.InsertItem(Domain.Models.Constants.GetHomeResponse, homeResponse,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }
            return homeResponse;
        }

        async Task<PetDetailsResponse> GetPetDetailsResponse(string petId)
        {
            // Each pet has its own cache entry, keyed by the GetPetDetails constant followed by
            // the pet id.
            var petDetails = await _cacheRepository.GetItem<PetDetailsResponse>(Domain.Models.Constants.GetPetDetails + petId);

            if (petDetails == null)
            {
                var model = new GetPetDetailsModel()
                {
                    PetId = petId,
                    UserName = _securedStorage.GetUsername(),
                    PolicyId = _securedStorage.GetCurrentPolicyId()
                };

                petDetails = _petDetailConnector.GetPetDetails(model);

                await _cacheRepository.InsertItem(Domain.Models.Constants.GetPetDetails + petId, petDetails,
                    DateTimeOffset.Now.AddSeconds(Domain.Models.Constants.MediumCacheSeconds));
            }

            return petDetails;
        }
    }
}
