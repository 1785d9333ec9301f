#!/usr/bin/env python3
"""Stand-in for an ENIP / TELRETOR panel indicator (a device that cannot be had here).

A Modbus RTU slave that speaks on stdin/stdout, run by socat on a pseudo-terminal
(see start.sh). It holds a register map (configuration block, identification at
0x1400/0x1404), the Mimic model's element and table blobs and image list, and the
Touch model's 12288-byte diagram area, and answers every function code ElleTra sends.
Faults for tests: --silent, --silent-to FC, --bad-crc, --exception FC=CODE.
"""
import argparse
import os
import select
import sys


def crc16(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


class Indicator:
    def __init__(self, ident, firmware):
        self.registers = [0] * 0x10000
        self.registers[1] = 1
        self.registers[0x1400], self.registers[0x1401] = ident & 0xFFFF, ident >> 16
        self.registers[0x1404], self.registers[0x1405] = firmware & 0xFFFF, firmware >> 16
        self.elements = b"\0\0"
        self.table = b"\0" * 8
        self.images = []
        self.touch = bytearray(12288)

    @staticmethod
    def frame_length(buf):
        fc = buf[1]
        if fc in (0x03, 0x06, 0x28, 0x64):
            return 8
        if fc in (0x24, 0x26):
            return 6
        if len(buf) < 7:
            return None
        if fc in (0x10, 0x65):
            return 9 + buf[6]
        if fc in (0x22, 0x23, 0x25):
            return 6 + (buf[2] | buf[3] << 8)
        if fc == 0x27:
            return 9 + 2 * (buf[4] << 8 | buf[5])
        return 0

    def answer(self, frame):
        fc = frame[1]
        word = lambda i: frame[i] << 8 | frame[i + 1]
        if fc in (0x03, 0x64):
            reg, count = word(2), word(4)
            data = b"".join(v.to_bytes(2, "big") for v in self.registers[reg:reg + count])
            return bytes([fc, len(data)]) + data
        if fc == 0x06:
            self.registers[word(2)] = word(4)
            return frame[1:6]
        if fc in (0x10, 0x65):
            reg, count = word(2), word(4)
            for i in range(count):
                self.registers[reg + i] = word(7 + 2 * i)
            return frame[1:6]
        if fc in (0x24, 0x26):
            blob = self.elements if fc == 0x24 else self.table
            return bytes([fc]) + len(blob).to_bytes(2, "little") + blob
        if fc in (0x22, 0x23, 0x25):
            payload = frame[4:-2]
            if fc == 0x22:
                self.elements, self.images = payload, []
            elif fc == 0x25:
                self.table = payload
            else:
                self.images.append(payload)
                return frame[1:4] + b"\0"
            return frame[1:4]
        if fc == 0x28:
            start, count = 2 * word(2), 2 * word(4)
            return bytes([fc, count]) + bytes(self.touch[start:start + count])
        if fc == 0x27:
            start = 2 * word(2)
            data = frame[7:-2]
            self.touch[start:start + len(data)] = data
            return frame[1:6]
        return None


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--id", type=lambda s: int(s, 0), required=True, help="identifier at 0x1400")
    parser.add_argument("--fw", type=lambda s: int(s, 0), default=0, help="firmware at 0x1404")
    parser.add_argument("--silent", action="store_true", help="never answer")
    parser.add_argument("--silent-to", default="", help="FC,...: never answer these function codes")
    parser.add_argument("--bad-crc", action="store_true", help="answer with a wrong CRC")
    parser.add_argument("--exception", default="", help="FC=CODE: answer that function code with an exception")
    args = parser.parse_args()
    silent_to = {int(x, 0) for x in args.silent_to.split(",") if x}
    exceptions = dict(tuple(int(x, 0) for x in pair.split("=")) for pair in args.exception.split(",") if pair)

    device = Indicator(args.id, args.fw)
    fin, fout = sys.stdin.buffer.raw, sys.stdout.buffer
    buf = b""
    while True:
        ready, _, _ = select.select([fin], [], [], 0.08)
        if not ready:
            buf = b""  # a partial frame followed by silence is dropped
            continue
        chunk = os.read(fin.fileno(), 4096)
        if not chunk:
            return
        buf += chunk
        while len(buf) >= 2:
            length = Indicator.frame_length(buf)
            if length is None or len(buf) < (length or 2):
                break
            if length == 0 or crc16(buf[:length]) != 0:
                buf = buf[1:]
                continue
            frame, buf = buf[:length], buf[length:]
            if frame[0] not in (0, device.registers[1]) or args.silent or frame[1] in silent_to:
                continue
            if frame[1] in exceptions:
                reply = bytes([frame[1] | 0x80, exceptions[frame[1]]])
            else:
                reply = device.answer(frame) or bytes([frame[1] | 0x80, 1])
            reply = bytes([frame[0]]) + reply
            crc = crc16(reply) ^ (0xFFFF if args.bad_crc else 0)
            fout.write(reply + crc.to_bytes(2, "little"))
            fout.flush()


if __name__ == "__main__":
    main()
