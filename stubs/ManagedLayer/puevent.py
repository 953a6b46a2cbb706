#!/usr/bin/env python3
"""Stand-in for the devices behind the CMS server of stubs/ManagedLayer: a device of the stand-in's data raises its
alarm input (the link actions saved for that event run), or asks to open the live video of one of its channels, as a
device asks its server. The programs logged in to the stand-in with the same data folder ($XDG_DATA_HOME) get it as
the server's event notify or open-dialog command.

    python3 stubs/ManagedLayer/puevent.py <device> alarm [input]
    python3 stubs/ManagedLayer/puevent.py <device> video [channel]
"""
import ctypes
import os
import sys

if len(sys.argv) < 3 or sys.argv[2] not in ("alarm", "video"):
    sys.exit(__doc__)
lib = ctypes.CDLL(os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "out", "libManagedLayer.so"))
index = int(sys.argv[3]) if len(sys.argv) > 3 else 0
if lib.StandIn_DeviceEvent(sys.argv[1].encode(), sys.argv[2] == "video", index):
    sys.exit("no device " + sys.argv[1])
