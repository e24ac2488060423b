/*
 * Forwards user calls to the generated Client with one Info log entry each: list, create, fetch by
 * id, patch by id and delete by id. Ids are written to the log, but user objects are not, so their
 * fields never appear there.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around User commands
    /// </summary>
    public class UsersApi
    {
        private readonly Client _client;

        public UsersApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<User>> UserListAsync()
        {
            logger.Info($"UsersApi.UserListAsync()");

            return _client.User_listAsync();
        }

        
        public Task UserPostAsync(User user)
        {
            logger.Info($"UsersApi.UserPostAsync(user)");

            return _client.User_postAsync(user);
        }


        public Task<User> UserGetAsync(int id)
        {
            logger.Info($"UsersApi.UserGetAsync(id = {id})");

            return _client.User_getAsync(id);
        }


        /// <summary>
        /// The user object and the separate id are both passed through unchanged, and only the id
        /// is logged.
        /// </summary>
        public Task UserPatchAsync(User user, int id)
        {
            logger.Info($"UsersApi.UserPatchAsync(user, id = {id})");

            return _client.User_patchAsync(user, id);
        }

        public Task UserDelAsync(int id)
        {
            logger.Info($"UsersApi.UserDelAsync(id = {id})");

            return _client.User_delAsync(id);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
