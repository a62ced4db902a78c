#!/usr/bin/env python3
# Stand-in for the fingerprint time clock, a device this machine lacks: listens on 127.0.0.1
# at the port given (5005 by default), keeps each link open and prints each connection.
import socket, sys

server = socket.create_server(("127.0.0.1", int(sys.argv[1]) if sys.argv[1:] else 5005))
links = []
while True:
    links.append(server.accept()[0])
    print("clock reached from %s:%d" % links[-1].getpeername(), flush=True)
