using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// One read, write or delete of a save file; submitted tasks run on a background worker in
/// submission order, and Execute runs after them.
/// </summary>
public class PersistTask
{
    public enum Type
    {
        Read,
        Write,
        Delete
    }

    static readonly object s_Lock = new object();
    static Task s_Queue = Task.CompletedTask;

    public readonly Type type;
    public readonly string path;
    /// <summary>
    /// Text to write, or the text read
    /// </summary>
    public string data;

    public PersistTask(Type type, string path, string data)
    {
        this.type = type;
        this.path = path;
        this.data = data;
    }

    /// <summary>
    /// Runs now, once the tasks submitted before it are done.
    /// </summary>
    public void Execute()
    {
        Task queue;
        lock (s_Lock)
        {
            queue = s_Queue;
        }
        queue.Wait();
        Run();
    }

    public void Submit()
    {
        lock (s_Lock)
        {
            s_Queue = s_Queue.ContinueWith(_ =>
            {
                try
                {
                    Run();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            });
        }
    }

    void Run()
    {
        switch (type)
        {
            case Type.Read:
                data = File.ReadAllText(path);
                break;
            case Type.Write:
                File.WriteAllText(path, data);
                break;
            case Type.Delete:
                File.Delete(path);
                break;
        }
    }
}
