using System;

/// <summary>
/// Tickets: cada cuánto se gana uno y cuántos se pueden guardar.
/// </summary>
[Serializable]
public class TicketsDAO {
    public int time_between_tickets;
    public int max_tickets_hold;

    public int GetTimeBetweenTickets()
    {
        return time_between_tickets;
    }

    public int GetMaxTicketsHold()
    {
        return max_tickets_hold;
    }
}
