/*
 * Builds the claims data the app shows for the current policy and user, reading through a cache
 * before calling remote connectors. GetClaimsList drives the main path: it loads pet pictures and
 * the policy's pets, fetches each pet's claim summaries, and maps them to Claim objects with the
 * pet's name, archived flag and an image. Pets, pictures and per-pet summaries share one cache
 * repository. Each is stored for MediumCacheSeconds and refetched only when the lookup returns
 * null. Claim details and the EOB document are requested directly on every call, with no caching.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Service.Connectors;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Service.Managers
{
    public class ClaimsManager : BaseManager
    {
        /// <summary>
        /// Supplies the current policy id and username used in the requests built here.
        /// </summary>
        lormevex.TalnoRen.Service.Security.ISecuredStorage _securedStorage;
        IViewClaimsConnector _viewClaimsConnector;
        IClaimDetailsConnector _claimDetailsConnector;
        IPetDetailsConnector _petDetailsConnector;
        private readonly ICacheRepository _cacheRepository;

        public ClaimsManager(Security.ISecuredStorage securedStorage,
                             IViewClaimsConnector viewClaimsConnector,
                             IClaimDetailsConnector claimDetailsConnector,
                             IPetDetailsConnector petDetailsConnector,
                             ICacheRepository cacheRepository)
        {
            _securedStorage = securedStorage;
            _viewClaimsConnector = viewClaimsConnector;
            _claimDetailsConnector = claimDetailsConnector;
            _petDetailsConnector = petDetailsConnector;
            _cacheRepository = cacheRepository;
        }

        public async Task<List<PetSummaryDto>> GetClaimsPets()
        {
            // Cache-aside read: a null from the cache means the entry is missing or expired. Only
            // then is the connector called and its result stored for MediumCacheSeconds.
            List<PetSummaryDto> claimsPets = await _cacheRepository.GetItem<List<PetSummaryDto>>(Constants.GetAllClaimsPetsCache);
            if (claimsPets == null)
            {
                var getClaimsPetsRequest = new GetPetsModel()
                {
                    PolicyId = _securedStorage.GetCurrentPolicyId(),
                };
                claimsPets = _viewClaimsConnector.GetPets(getClaimsPetsRequest);
                await _cacheRepository.InsertItem(Constants.GetAllClaimsPetsCache, claimsPets, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }

            // Callers never get null: a null from the connector becomes an empty list, so loops
            // over the result need no check.
            return claimsPets ?? new List<PetSummaryDto>();
        }

        public ClaimDetails GetClaimDetails(string claimId)
        {
            GetClaimDetailsModel request = new GetClaimDetailsModel
            {
                ClaimId = claimId,
                UserName = _securedStorage.GetUsername()
            };
            // The connector response goes through the mapping extension to the domain
            // ClaimDetails. Nothing is cached, so each call makes a request.
            return _claimDetailsConnector.GetClaimDetails(request).MapClaimDetailResponseToClaimDetail();
        }

        public async Task<ObservableCollection<Claim>> GetClaimsList()
        {
            var getPetsModel = new GetPetsModel();
            var getListOfClaimsModel = new GetListOfClaimsModel();
            var claims = new List<Claim>();

            // Pictures are loaded once, before the loop, and matched to each pet by id rather than
            // fetched per pet.
            List<PetDetails> petPictures = await GetPetPictures();

            getPetsModel.PolicyId = _securedStorage.GetCurrentPolicyId();

            List<PetSummaryDto> pets = await GetClaimsPets();
            foreach (var pet in pets)
            {
                // The same request object is reused and only PetId changes. Each call below
                // therefore reads or fetches that pet's claims, cached under a key ending in that
                // PetId.
                getListOfClaimsModel.PetId = pet.PetId;

                var claimsList = await GetClaimSummary(getListOfClaimsModel);

                PetDetails singlePet = petPictures.FirstOrDefault(i => i.petId == pet.PetId);

                // GetClaimSummary can return null, which is treated as no claims. Example: pet A
                // with two summaries and pet B with none give a list of two claims, both named
                // after A.
                foreach (var claimSummary in claimsList ?? new List<ClaimSummaryDto>())
                {
                    var claim = claimSummary.MapClaimSummaryDtoToClaim();

                    claim.PetName = pet.Name;

                    if (singlePet != null && singlePet.petImageBase64 != null)
                    {
                        // The base64 picture is decoded again for each claim of the pet. A
                        // malformed string makes Convert.FromBase64String throw a FormatException
                        // that leaves this method.
                        var imageBytes = Convert.FromBase64String(singlePet.petImageBase64);
                        // The factory opens a fresh MemoryStream over the decoded bytes each time
                        // the image source asks for a stream, so the image can be loaded more than
                        // once.
                        claim.PetImageSource = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));
                    }
                    else
                    {
                        // A pet with no matching picture entry, or with a null image string, gets
                        // the default image for its species.
                        claim.PetImageSource = GetDefaultPetImage(pet.Species);
                    }

                    // Inactive pets are flagged as archived on each of their claims.
                    claim.ArchivedPet = !pet.IsActive;

                    claims.Add(claim);
                }
            }

            // Claims keep the order of the pets, then the order of each pet's summaries.
            return new ObservableCollection<Claim>(claims);
        }

        public override void ResetManager()
        {
        }

        /// <summary>
        /// A dog maps to the canine image and a cat to the feline one. A null or any other value
        /// gets the unknown image.
        /// </summary>
        public ImageSource GetDefaultPetImage(int? species)
        {
            if (species == (int)Species.Dog)
            {
                return ImageSource.FromFile("caninedefault");
            }
            else if (species == (int)Species.Cat)
            {
                return ImageSource.FromFile("felinedefault");
            }
            else
            {
                return ImageSource.FromFile("unknowndefault");
            }
        }

        public async Task<List<PetDetails>> GetPetPictures()
        {
            // Same cache-aside pattern as GetClaimsPets, except the fetch is by username instead
            // of policy id. A null result becomes an empty list.
            List<PetDetails> petPictures = await _cacheRepository.GetItem<List<PetDetails>>(Constants.GetPetPicturesCache);
            if (petPictures == null)
            {
                petPictures = _petDetailsConnector.GetPetPictures(_securedStorage.GetUsername());
                await _cacheRepository.InsertItem(Constants.GetPetPicturesCache, petPictures, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }
            return petPictures ?? new List<PetDetails>();
        }

        public async Task<List<ClaimSummaryDto>> GetClaimSummary(GetListOfClaimsModel model)
        {
            // The cache key appends the pet id, so each pet's summaries expire on their own.
            // Unlike the other readers, this returns null unchanged when the connector does.
            List<ClaimSummaryDto> claimSummary = await _cacheRepository.GetItem<List<ClaimSummaryDto>>(Constants.GetClaimSummary + model.PetId);
            if (claimSummary == null)
            {
                claimSummary = _viewClaimsConnector.GetListOfClaims(model);
                await _cacheRepository.InsertItem(Constants.GetClaimSummary + model.PetId, claimSummary, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
            }
            return claimSummary;
        }

        public async Task<byte[]> DownloadEob(string claimId)
        {
            byte[] documentByteArray = null;
            try
            {
                // The synchronous connector call runs on a thread-pool thread, so awaiting callers
                // are not blocked while the document downloads.
                await Task.Run(() =>
                {
                    documentByteArray = _claimDetailsConnector.GetEOBDocument(new GetEOBModel { ClaimId = claimId });
                });
            }
            catch (Exception)
            {
            }

            // Null if the connector returned null or threw, since the exception is caught and not
            // rethrown.
            return documentByteArray;
        }
    }
}
