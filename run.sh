#!/bin/sh
# Starts the program as the machine would: graphics and host scripts in /home/pi/Norbevel, the
# controller board stand-in on a pseudo-terminal, and the PORT setting pointed at it.
# Run it under an X server, e.g. xvfb-run -s "-screen 0 800x480x24" ./run.sh
set -e
cd "$(dirname "$0")"
./build.sh
HOME_DIR=/home/pi/Norbevel
mkdir -p "$HOME_DIR/Config"
cp -r resources/graphics "$HOME_DIR/"
for s in lwupdate calibration reset cursor; do cp stubs/host/$s "$HOME_DIR/$s"; done
cp stubs/host/lxterminal /usr/local/bin/lxterminal
PORT=${PICBOARD_PORT:-/tmp/picboard}
socat pty,raw,echo=0,link="$PORT" EXEC:"python3 stubs/picboard.py" &
BOARD=$!
trap 'kill $BOARD 2>/dev/null' EXIT
while [ ! -e "$PORT" ]; do sleep 0.1; done
python3 - "$HOME_DIR/Config/UIConfig.cfg" "$PORT" <<'PY'
import os, sys
import xml.etree.ElementTree as ET
path, port = sys.argv[1], sys.argv[2]
root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element("dictionary")
for item in root.findall("item"):
    if item.findtext("key/string") == "PORT":
        item.find("value/string").text = port
        break
else:
    item = ET.SubElement(root, "item")
    ET.SubElement(ET.SubElement(item, "key"), "string").text = "PORT"
    ET.SubElement(ET.SubElement(item, "value"), "string").text = port
ET.ElementTree(root).write(path)
PY
LD_PRELOAD="$PWD/bin/ptylines.so" mono bin/NorbevelDeluxeUI.exe
