/*
 * Tests the COM event provider of the key's event interface. Component implements the
 * connection-point container and the connection point itself, and records each advised sink under
 * a cookie. Adding a handler to the provider advises a sink there. Raise calls every recorded sink
 * the way a key insertion or removal would. Removing handlers and disposing the provider must
 * unadvise the sinks again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using torriMex;
using Xunit;

public class TorriMexTests
{
    // In place of the key's component: the connection point its events go out through.
    class Component : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Sinks are keyed by cookie; Unadvise removes them from here, so the second test can check
        /// that none remain.
        /// </summary>
        public readonly Dictionary<int, __epassMain5> Sinks = new Dictionary<int, __epassMain5>();
        int lastCookie;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Only the event interface's IID is accepted.
            Assert.Equal(typeof(__epassMain5).GUID, riid);
            ppCP = this;
        }

        /// <summary>
        /// Cookies start at 1 and are never reused.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie) { Sinks.Add(pdwCookie = ++lastCookie, (__epassMain5)pUnkSink); }
        /// <summary>
        /// Unadvising a cookie that was never handed out fails the test.
        /// </summary>
        public void Unadvise(int dwCookie) { Assert.True(Sinks.Remove(dwCookie)); }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

        // Calls every advised sink, as the component does when a key goes in or out.
        public bool Raise(bool insert, string drive)
        {
            // One flag is passed by ref through every sink, and its value after the last sink is
            // returned. The insert handler below sets it to true; the remove handler leaves it
            // false.
            bool isUseingDevice = false;
            // The copy lets a sink be unadvised during the loop without breaking the enumeration.
            foreach (__epassMain5 sink in new List<__epassMain5>(Sinks.Values))
            {
                if (insert)
                    sink.InsertuDisk(drive, ref isUseingDevice);
                else
                    sink.RemoveuDisk(drive, ref isUseingDevice);
            }
            return isUseingDevice;
        }
    }

    [Fact]
    public void InsertAndRemoveReachTheirHandlersWithTheDrive()
    {
        var component = new Component();
        __epassMain5_Event events = new __epassMain5_EventProvider(component);
        string inserted = null, removed = null;
        events.InsertuDisk += (string sDrv, ref bool isUseingDevice) => { inserted = sDrv; isUseingDevice = true; };
        events.RemoveuDisk += (string sDrv, ref bool isUseingDevice) => removed = sDrv;

        Assert.True(component.Raise(true, "G:"));
        Assert.Equal("G:", inserted);
        Assert.Null(removed);
        Assert.False(component.Raise(false, "H:"));
        Assert.Equal("H:", removed);
    }

    [Fact]
    public void RemovingOneOfTwoHandlersLeavesTheOtherAndDisposeUnadvisesTheRest()
    {
        var component = new Component();
        var events = new __epassMain5_EventProvider(component);
        int first = 0, second = 0;
        __epassMain5_InsertuDiskEventHandler firstHandler = (string sDrv, ref bool isUseingDevice) => first++;
        events.InsertuDisk += firstHandler;
        events.InsertuDisk += (string sDrv, ref bool isUseingDevice) => second++;
        // Removing the first handler must leave the second in place, so only the second counts the
        // insertion.
        events.InsertuDisk -= firstHandler;

        component.Raise(true, "G:");
        Assert.Equal(0, first);
        Assert.Equal(1, second);
        // Dispose must unadvise every sink that is left.
        events.Dispose();
        Assert.Empty(component.Sinks);
    }
}
