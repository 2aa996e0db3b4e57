// Stand-ins for the parts of a phone that the app reaches through MAUI: the UI thread's dispatcher,
// the share sheet and the platform window. No MAUI platform runs on Linux.
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace LevelUp.Host;

// Runs work at once on the calling thread; without a dispatcher a changed bound value throws.
public class ImmediateDispatcher : IDispatcher, IDispatcherProvider
{
    public bool IsDispatchRequired => false;

    public bool Dispatch(Action action)
    {
        action();
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher GetForCurrentThread() => this;
}

// Prints what the app would hand to the share sheet.
public class PrintingShare : IShare
{
    public Task RequestAsync(ShareTextRequest request)
    {
        Console.WriteLine($"[share] {request.Title}\n{request.Text}");
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareFileRequest request) => throw new NotSupportedException();

    public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException();
}

// Gives the window a MauiContext, through which Shell builds pages from the app's services.
public class WindowHandler : ElementHandler<IElement, object>
{
    public WindowHandler() : base(new PropertyMapper<IElement, IElementHandler>())
    {
    }

    protected override object CreatePlatformElement() => new();
}
