#!/usr/bin/env python3
"""Stands in for the SECS-I device at the far end of a line: the tool or the generator.

  secs_peer.py PORT recv       answer ENQ with EOT, read one block, check its checksum,
                               answer ACK (NAK when wrong) and print the block in hex
  secs_peer.py PORT send HEX   take header and body in hex, add the length byte and checksum,
                               send ENQ, wait for EOT, send the block, print ACK or NAK
"""
import os, sys, termios, tty

ENQ, EOT, ACK, NAK = 0x05, 0x04, 0x06, 0x15


def read_byte(fd):
    data = os.read(fd, 1)
    if not data:
        sys.exit("line closed")
    return data[0]


def wait_for(fd, wanted):
    while read_byte(fd) != wanted:
        pass


def recv(fd):
    wait_for(fd, ENQ)
    os.write(fd, bytes([EOT]))
    length = read_byte(fd)
    block = bytes([length] + [read_byte(fd) for _ in range(length + 2)])
    good = sum(block[1:length + 1]) == block[-2] * 256 + block[-1]
    os.write(fd, bytes([ACK if good else NAK]))
    print(("ACK " if good else "NAK ") + block.hex(" "))


def send(fd, text):
    body = bytes.fromhex(text)
    total = sum(body)
    block = bytes([len(body)]) + body + bytes([total >> 8 & 0xFF, total & 0xFF])
    os.write(fd, bytes([ENQ]))
    wait_for(fd, EOT)
    os.write(fd, block)
    answer = read_byte(fd)
    print({ACK: "ACK", NAK: "NAK"}.get(answer, "0x%02x" % answer), block.hex(" "))


def main():
    if len(sys.argv) < 3 or sys.argv[2] not in ("recv", "send") or (sys.argv[2] == "send") != (len(sys.argv) == 4):
        sys.exit(__doc__)
    fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    termios.tcflush(fd, termios.TCIFLUSH)
    if sys.argv[2] == "recv":
        recv(fd)
    else:
        send(fd, sys.argv[3])


if __name__ == "__main__":
    main()
