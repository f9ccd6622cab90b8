/*
 * Limits a ticket owner subject to Player or Seller; Player is the default.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TicketOwnerSubjectType
{
    Player,
    Seller
}
