/*
 * Forwards scheduler calls to the generated Client, each after an Info log entry: listing holidays
 * and schedulers, creating a scheduler and deleting one by id. Client resolves without a using
 * directive because NSwagg.Api is nested inside the NSwagg namespace.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around Scheduler commands
    /// </summary>
    public class SchedulerApi
    {
        private readonly Client _client;

        public SchedulerApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<Holiday>> SchedulerHolidayListAsync()
        {
            logger.Info($"SchedulerApi.SchedulerHolidayListAsync()");

            return _client.Scheduler_holiday_listAsync();
        }


        public Task<ICollection<Scheduler>> SchedulerListAsync()
        {
            logger.Info($"SchedulerApi.SchedulerListAsync()");

            return _client.Scheduler_listAsync();
        }


        public Task SchedulerPostAsync(Scheduler scheduler)
        {
            // Reading scheduler.Name and scheduler.Object for the log makes a null scheduler throw
            // NullReferenceException before the client is called.
            logger.Info($"SchedulerApi.SchedulerPostAsync(scheduler.Name = \"{scheduler.Name}\", scheduler.Object = \"{scheduler.Object}\")");
            return _client.Scheduler_postAsync(scheduler);
        }


        public Task SchedulerDelAsync(int id)
        {
            logger.Info($"SchedulerApi.SchedulerDelAsync(id = {id})");

            return _client.Scheduler_delAsync(id);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
