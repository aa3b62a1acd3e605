namespace gardenor.lims.adminpanel.PagedResultToSelectTwo;

/// <summary>One option of a select list: its value and its text.</summary>
public class SelectTwoDto<T>
{
    public T Id { get; set; }
    public string Text { get; set; }
}
