/*
 * Carries a username and a policy id for the home view.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class HomeModel
    {
        public string UserName { get; set; }
        public Guid PolicyId { get; set; }
    }
}
