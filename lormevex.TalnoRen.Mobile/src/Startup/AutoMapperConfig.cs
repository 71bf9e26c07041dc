/*
 * Builds the app's global AutoMapper configuration, in which each map turns one plain value or
 * domain object into a view model by putting the whole source into a single destination member.
 * RegisterMappings must run before any Mapper.Map call that uses these pairs. It initializes the
 * static Mapper, then validates the result. Any exception is logged through the ILogger from the
 * service locator rather than rethrown, so a failed setup only shows up later, when a mapping is
 * attempted.
 */
using System;
using AutoMapper;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Mobile.Startup
{
    public static class AutoMapperConfig
    {
        public static void RegisterMappings()
        {
            try
            {
                Mapper.Initialize(cfg =>
                {
                    // This runtime's System.Linq also has private generic extension methods, which
                    // AutoMapper 8 would make for every enumerable source (a string too) and fail on
                    // their constraints; only public ones can fill a member, so the rest are left out.
                    ((System.Collections.Generic.List<System.Reflection.MethodInfo>)((AutoMapper.Configuration.IProfileConfiguration)cfg).SourceExtensionMethods).RemoveAll(method => !method.IsPublic);

                    // MapFrom(src => src) hands the whole source object to one member, so mapping
                    // a BankAccountItem yields a new view model whose SelectedCard is that item;
                    // every later map follows the same pattern.
                    cfg.CreateMap<BankAccountItem, UpdateBankDetailsViewModel>()
                                .ForMember(dest => dest.SelectedCard,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<string, ChangeNameViewModel>()
                            .ForMember(dest => dest.Key,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<string, FinalizeCoverageViewModel>()
                            .ForMember(dest => dest.ViewTitle,
                                opt => opt.MapFrom(src => src));

                    // Several maps share a bool source, and each sends the flag to a different
                    // member; for example, true mapped to ReviewCoverageViewModel gives
                    // IsNewCoverage true.
                    cfg.CreateMap<bool, ReviewCoverageViewModel>()
                            .ForMember(dest => dest.IsNewCoverage,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<System.Collections.ObjectModel.ObservableCollection<DocumentItem>, UploadPolicyDocumentViewModel>()
                            .ForMember(dest => dest.DocumentItems,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<ClaimsforPetItem, ClaimsforPetViewModel>()
                            .ForMember(dest => dest.ClaimsPetItem ,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<Domain.Models.Claim, ClaimStatusViewModel>()
                            .ForMember(dest => dest.SelectedClaim,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<bool, ClaimsOverviewViewModel>()
                            .ForMember(dest => dest.IsArchivedPetsButtonVisible,
                                opt => opt.MapFrom(src => src));

                    // This source type comes from a namespace outside those imported above, so it
                    // is named in full here.
                    cfg.CreateMap<BraraRa.Models.Responses.ChangeAddressResponse, AddressReviewViewModel>()
                            .ForMember(dest => dest.ChangeAddressResponse,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<Domain.Models.Claim, ClaimSupportViewModel>()
                            .ForMember(dest => dest.SelectedClaim,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<bool, PwdRecoveryViewModel>()
                            .ForMember(dest => dest.IsPasswordRecovery,
                                opt => opt.MapFrom(src => src));

                    cfg.CreateMap<bool, PwdAllSetViewModel>()
                            .ForMember(dest => dest.IsPasswordRecovery,
                                opt => opt.MapFrom(src => src));

                });

                // Validation throws if any destination member of these maps is left without a
                // source. For example, a view model property that nothing matches by name on a
                // bool source would fail here, and the exception is handled by the catch below.
                Mapper.AssertConfigurationIsValid();
            }
            catch (Exception e)
            {
                // Logging depends on the service locator already having a provider. If resolving
                // the logger throws, that exception is not caught and leaves RegisterMappings.
                ServiceLocator.Current.GetInstance<ILogger>().LogError(e, "AutoMapperConfig", "RegisterMappings");
            }
        }
    }
}
