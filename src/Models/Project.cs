/*
 * Minimal models: a project holding only an integer ID, and an empty task.
 */
namespace WELNOVEX.Models;

public class Project
{
    public int ID { get; set; }
}

public class ProjectTask
{
}
