using Volo.Abp.Users;

namespace gardenor.lims.adminpanel.Common;

/// <summary>One change of a price list, insurance provider or coverage plan: when, by whom and what.</summary>
public class ChangeLog
{
    public Guid Id { get; set; }
    public Guid EntityId { get; set; }
    public DateTime Time { get; set; }
    public string UserName { get; set; }
    public string Action { get; set; }

    public static ChangeLog Of(Guid entityId, ICurrentUser user, string action)
        => new() { Id = Guid.NewGuid(), EntityId = entityId, Time = DateTime.UtcNow, UserName = user.UserName, Action = action };
}

public class ChangeLogDto
{
    public DateTime Time { get; set; }
    public string UserName { get; set; }
    public string Action { get; set; }
}
