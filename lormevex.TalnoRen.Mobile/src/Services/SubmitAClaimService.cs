/*
 * Starts the claim-submission flow and handles document uploads. EnterSubmitAClaim loads or
 * creates a session and opens the submit, review or details page based on its state.
 * UploadFileData uploads a file, shows the confirm-image page for it and invalidates the cached
 * upload data, and deletes the uploaded document if any step fails. The loading and view-model
 * setup run inside Task.Run, while navigation is awaited outside it.
 */
using System;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.SubmitAClaim;
using CommonServiceLocator;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using BraraRa.Models.SubmitAClaim.Enums;

namespace lormevex.TalnoRen.Mobile.Services
{
    public class SubmitAClaimService : ISubmitAClaimService
    {
        private readonly ISubmitAClaimManager _submitAClaimManager;
        private readonly INavService _navService;
        private readonly ILogger _logger;
        private readonly ICacheRepository _cache;

        public SubmitAClaimService(ISubmitAClaimManager submitAClaimManager, INavService navService, ILogger logger, ICacheRepository cache)
        {
            _submitAClaimManager = submitAClaimManager;
            _navService = navService;
            _logger = logger;
            _cache = cache;
        }

        public async Task EnterSubmitAClaim()
        {
            var session = await Task.Run(async () =>
            {
                return await _submitAClaimManager.LoadOrCreateSession();
            });

            // Only Valid and Submitted have their own pages. Every other state opens the details
            // page with the session.
            if (session.SessionState == SessionState.Valid)
            {
                await _navService.NavigateAsync<SubmitAClaimPage>(true);
            }
            else if (session.SessionState == SessionState.Submitted)
            {
                // The page is built and bound inside Task.Run and returned for navigation.
                var reviewPage = await Task.Run(async () =>
                {
                    var viewModel = ServiceLocator.Current.GetInstance<SubmitReviewViewModel>();
                    await viewModel.InitializeViewModel(session);

                    var page = ServiceLocator.Current.GetInstance<SubmitReviewPage>();
                    page.BindingContext = viewModel;

                    return page;
                });

                await _navService.NavigateAsync(reviewPage, true);
            }
            else
            {
                var detailPageVM = await Task.Run(async () =>
                {
                    var viewModel = ServiceLocator.Current.GetInstance<SubmitDetailsViewModel>();
                    await viewModel.InitializeViewModel(session);
                    return viewModel;
                });

                await _navService.NavigateAsync<SubmitDetailsPage, SubmitDetailsViewModel>(detailPageVM, true);
            }
        }

        /// <summary>
        /// Returns true after navigation and cache invalidation succeed, and false after any
        /// exception, which is logged.
        /// </summary>
        public async Task<bool> UploadFileData(string fileName, byte[] data, InvoiceOrClaim invoiceOrClaim, bool insertAndGoBack = false)
        {
            // Declared outside the try so the catch can find a document that was uploaded before
            // the failure.
            Document doc = null;
            try
            {
                var confirmImagePage = await Task.Run(async () =>
                {
                    // The upload runs first, so doc is set if the view-model or page steps then
                    // throw.
                    doc = await _submitAClaimManager.UploadFile(fileName, data);

                    var viewModel = ServiceLocator.Current.GetInstance<SubmitConfirmImageViewModel>();
                    await viewModel.InitializeViewModel(doc, invoiceOrClaim);

                    var page = ServiceLocator.Current.GetInstance<SubmitConfirmImagePage>();
                    page.BindingContext = viewModel;
                    return page;
                });

                // insertAndGoBack uses InsertAndGoBack instead of pushing the confirm page.
                if (insertAndGoBack)
                {
                    await _navService.InsertAndGoBack(confirmImagePage);
                }
                else
                {
                    await _navService.NavigateAsync(confirmImagePage, true);
                }
                // invalidate the upload data cache
                await Task.Run(async () =>
                  {
                      await _cache.InvalidateItem(Domain.Models.Constants.SubmitUploadDataValid);
                  });
                return true;
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(SubmitAClaimService), nameof(UploadFileData));

                // if an exception occurs, we should delete the orphaned doc.
                if (doc != null && doc.Id != Guid.Empty)
                {
                    var fileToDelete = new File()
                    {
                        FileId = doc.Id,
                        FileName = doc.Name
                    };
                    await Task.Run(async () =>
                   {
                        await _submitAClaimManager.DeleteFile(fileToDelete);
                   });
                }
            }
            return false;
        }
    }
}
