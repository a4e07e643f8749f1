/*
 * Contract for asking the user to rate the app, awaited asynchronously.
 */
namespace NameGenerator.Services
{
    public interface IReviewService
    {
        Task RequestReviewAsync();
    }
}
