#!/usr/bin/env python3
"""Stands in for a profiled application: sends a file of events, one JSON object a line
(SessionOpened, Statement, SessionClosed), to the profiler's listening port.

    python3 send-events.py [events file] [--port 22900] [--host 127.0.0.1]
"""
import argparse, os, socket

parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
parser.add_argument('events', nargs='?', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'sample-events.jsonl'))
parser.add_argument('--port', type=int, default=22900, help="the profiler's ListenPort setting")
parser.add_argument('--host', default='127.0.0.1', help='the machine the profiler runs on')
args = parser.parse_args()

with open(args.events, 'rb') as events, socket.create_connection((args.host, args.port)) as connection:
    sent = 0
    for line in events:
        if line.strip():
            connection.sendall(line.rstrip(b'\r\n') + b'\n')
            sent += 1
print(f'sent {sent} events to {args.host}:{args.port}')
