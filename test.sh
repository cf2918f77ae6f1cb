#!/usr/bin/env bash
# Checks what the program prints with and without class_test.ox.
cd "$(dirname "$0")/src/CsCallObject" && dotnet build -v q || exit 1
run="dotnet $PWD/bin/Debug/net10.0/CsCallObject.dll"
pass=0 fail=0
check()
{
    [[ $1 == *"$2"* ]] && pass=$((pass + 1)) || { echo "FAIL: $2"; fail=$((fail + 1)); }
}
out=$($run)
check "$out" $'C#: Return value is a 2 x 3 matrix:\nC:  1 2 3\nC:  4 5 6'
check "$out" $'0 0 0\n0 0 0\n0 0 0'
check "$(cd .. && $run)" "C#: Failed to start Ox program"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
