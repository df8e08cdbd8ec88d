#!/usr/bin/env bash
# Stand-in for the Arduino: socat links a pseudo-terminal at the port that SerialController opens, and
# each four-character pattern read from it is answered with one line, the pattern it set. Runs until stopped.
if [ "${1-}" = answer ]; then
    while read -rn4 pattern; do echo "$pattern"; done
else
    exec socat PTY,link=/dev/cu.usbserial-AI0443U0,raw,echo=0 EXEC:"bash $0 answer"
fi
