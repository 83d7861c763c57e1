#!/bin/sh
# Builds the program (bin/NorbevelDeluxeUI.exe, net48 profile under Mono) and the test runner.
set -e
cd "$(dirname "$0")"
mkdir -p bin
REFS="-r:System.dll -r:System.Drawing.dll -r:System.Windows.Forms.dll -r:System.Xml.dll -r:System.Core.dll"
SRC=$(find src -name '*.cs')
mcs -sdk:4.5 -nowarn:436,618,612,168,219,414,169,649 -target:winexe -main:Norbevel.Deluxe.UI.Program \
	-out:bin/NorbevelDeluxeUI.exe $REFS $SRC
if [ -d tests ]; then
	mcs -sdk:4.5 -nowarn:436 -target:exe -out:bin/Tests.exe $REFS -r:bin/NorbevelDeluxeUI.exe $(find tests -name '*.cs')
fi
# The serial-line stand-in that lets Mono open the controller board stand-in's pseudo-terminal.
cc -shared -fPIC -o bin/ptylines.so stubs/ptylines.c -ldl
