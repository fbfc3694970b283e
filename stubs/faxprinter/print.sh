#!/bin/sh
# Stand-in for the virtual fax printer (its driver): given a printed document as a TIFF, it writes the spool INI that
# Doc.Load reads beside it, with paths of this machine, and hands the INI path to the printer program, which passes it
# on to the instance already running, if there is one.
# Usage: print.sh FILE.tif [SELVILOR.Printer.exe]
tiff=$(readlink -f "$1") || exit 1
exe=${2:-$(dirname "$0")/../../SELVILOR.Printer/bin/Debug/net48/SELVILOR.Printer.exe}
ini=${tiff%.*}.ini

# Pages: the TIFF's image directories, each giving the offset of the next (little-endian, as fax TIFFs are written)
u() { od -An -t u"$2" -j "$1" -N "$2" "$tiff" | tr -d ' '; }
pages=0
ifd=$(u 4 4)
while [ "${ifd:-0}" -ne 0 ]; do pages=$((pages + 1)); ifd=$(u $((ifd + 2 + 12 * $(u "$ifd" 2))) 4); done

cat > "$ini" <<END
[Device]
DeviceName=Fax Printer
[Document]
Name=$(basename "$tiff")
JobID=$$
MachineName=$(hostname)
UserName=$(id -un)
SessionID=0
HorizontalResolution=204
VerticalResolution=196
Orientation=1
PaperSize=1
PaperSizeName=Letter
Pages=$pages
Copies=1
[TIFF]
Count=1
File0=$tiff
END
exec mono "$exe" "$ini"
