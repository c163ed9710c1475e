#!/bin/bash
# 酶标仪替身 (stand-in for the microplate reader device). socat runs it on the far end of a
# pseudo-terminal pair:
#   socat PTY,link=/tmp/ttyZymase,raw,echo=0 EXEC:"bash ZymaseReader.sh plate.txt"
# Every command line it is sent (ending in CR) is answered, after a second of reading, with the
# plate in the given file (8 lines of 12 OD values) and ETX (0x03).
while IFS= read -r -d $'\r' command; do
    sleep 1
    cat "$1"
    printf '\003'
done
